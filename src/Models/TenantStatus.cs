namespace Cyrovo.Erp.Catalog.Database.Models;

public partial class TenantStatus
{
    /// <summary>
    /// Key referenced by Tenant.TenantStatusId.
    /// </summary>
    public long TenantStatusId { get; set; }

    /// <summary>
    /// 代碼（試用/啟用/暫停/終止）。
    /// </summary>
    public string Code { get; set; } = null!;

    /// <summary>
    /// 名稱。
    /// </summary>
    public string Name { get; set; } = null!;

    /// <summary>
    /// 排序。
    /// </summary>
    public int Sort { get; set; }

    /// <summary>
    /// 啟用旗標。
    /// </summary>
    public bool IsActive { get; set; }

    public virtual ICollection<Tenant> Tenant { get; set; } = new List<Tenant>();
}
