namespace Cyrovo.Erp.Catalog.Database.Models;

public partial class TenantMember
{
    /// <summary>
    /// Connects a catalog login (UserAccountId) to its account inside the tenant database
    /// (TenantUserId); the two Guids belong to different databases.
    /// </summary>
    public Guid TenantMemberId { get; set; }

    /// <summary>
    /// 所屬租戶（外鍵，參照 Tenant）（稽核:PLAT-TNT-008）。
    /// </summary>
    public Guid TenantId { get; set; }

    /// <summary>
    /// Catalog DB 之 UserAccount.Id。
    /// </summary>
    public Guid UserAccountId { get; set; }

    /// <summary>
    /// 租戶資料庫內對應帳號之 Id。
    /// </summary>
    public Guid TenantUserId { get; set; }

    /// <summary>
    /// 建立人ID。
    /// </summary>
    public Guid CreateUserId { get; set; }

    /// <summary>
    /// 建立人姓名。
    /// </summary>
    public string? CreateUserName { get; set; }

    /// <summary>
    /// 建立時間。
    /// </summary>
    public DateTime CreateTime { get; set; }

    /// <summary>
    /// 修改人ID。
    /// </summary>
    public Guid UpdateUserId { get; set; }

    /// <summary>
    /// 修改人姓名。
    /// </summary>
    public string? UpdateUserName { get; set; }

    /// <summary>
    /// 修改時間。
    /// </summary>
    public DateTime UpdateTime { get; set; }

    /// <summary>
    /// 刪除旗標。
    /// </summary>
    public bool IsDelete { get; set; }

    /// <summary>
    /// Required navigation; TenantId must refer to an existing tenant.
    /// </summary>
    public virtual Tenant Tenant { get; set; } = null!;
}
