/*
 * Tenant login account stored through AccountDbContext; it extends the Identity user with
 * password-change, last-login and creation times and an active flag.
 */
using Microsoft.AspNetCore.Identity;

namespace Cyrovo.Erp.Catalog.Database.ApplicationDB;

// 使用端登入（租戶帳號）；於 IdentityUser 之上附加密碼變更、登入時間、建立時間與啟用狀態等欄位。
public class UserAccount : IdentityUser<Guid>
{
    public bool MustChangePassword { get; set; }

    public DateTime PasswordChangedTime { get; set; }

    public DateTime? LastLoginTime { get; set; }

    public DateTime CreateTime { get; set; }

    // Identity 原生未提供 DisplayName、IsActive；為非 Null 欄位給予空字串／true 預設值以利使用（PLAT-USR-001）。
    public string DisplayName { get; set; } = "";

    public bool IsActive { get; set; } = true;
}
