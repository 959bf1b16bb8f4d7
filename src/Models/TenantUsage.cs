namespace Cyrovo.Erp.Catalog.Database.Models;

public partial class TenantUsage
{
    /// <summary>
    /// One snapshot of a tenant's usage for a given UsageDate.
    /// </summary>
    public Guid TenantUsageId { get; set; }

    public Guid TenantId { get; set; }

    /// <summary>
    /// 用量之統計日期。
    /// </summary>
    public DateTime UsageDate { get; set; }

    /// <summary>
    /// 已建立之登入帳號數（稽核:PLAT-TNT-006）。
    /// </summary>
    public int UserCount { get; set; }

    /// <summary>
    /// 啟用中之登入帳號數（稽核:PLAT-TNT-006）。
    /// </summary>
    public int ActiveUserCount { get; set; }

    /// <summary>
    /// 租戶專屬資料庫大小（MB），供運營參考（稽核:PLAT-TNT-006 補足）。
    /// </summary>
    public decimal DatabaseSizeMb { get; set; }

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

    public virtual Tenant Tenant { get; set; } = null!;
}
