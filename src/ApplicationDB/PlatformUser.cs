using Microsoft.AspNetCore.Identity;

namespace Cyrovo.Erp.Catalog.Database.ApplicationDB;

// 平台管理帳號；於 IdentityUser 之上附加密碼變更、登入時間、帳號期限與啟用狀態等欄位。
/// <summary>
/// Staff account built on Identity; DisplayName is limited to 100 characters by
/// PlatformDbContext.
/// </summary>
public class PlatformUser : IdentityUser<Guid>
{
    public bool MustChangePassword { get; set; }

    public DateTime PasswordChangedTime { get; set; }

    public DateTime? LastLoginTime { get; set; }

    public DateTime? AccountExpireTime { get; set; }

    /// <summary>
    /// Example: with AccountExpireTime equal to now, sign-in is refused because the check is
    /// strictly greater; a null expiry never expires, and an inactive account is refused regardless
    /// of expiry.
    /// </summary>
    public bool CanSignIn(DateTime now) => IsActive && (AccountExpireTime is null || AccountExpireTime > now);

    // 平台客制欄位（PLAT-USR-001）。
    public string DisplayName { get; set; } = "";

    public bool IsActive { get; set; } = true;
}
