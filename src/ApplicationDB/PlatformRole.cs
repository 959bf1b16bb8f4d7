/*
 * Identity role for platform staff, adding an optional description and a system flag.
 */
using Microsoft.AspNetCore.Identity;

namespace Cyrovo.Erp.Catalog.Database.ApplicationDB;

// 平台管理帳號之角色；附加說明與系統內建旗標。
public class PlatformRole : IdentityRole<Guid>
{
    public string? Description { get; set; }

    public bool IsSystem { get; set; }
}
