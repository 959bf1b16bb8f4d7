namespace Cyrovo.Erp.Catalog.Database.Models;

public partial class TenantDeletionRecord
{
    /// <summary>
    /// One row per tenant deletion, keeping the tenant's code and name as they were at that moment.
    /// </summary>
    public Guid TenantDeletionRecordId { get; set; }

    public Guid TenantId { get; set; }

    /// <summary>
    /// 刪除當時之租戶代號快照（PLAT-DEL-004；租戶行刪除後仍須識別）。
    /// </summary>
    public string TenantCode { get; set; } = null!;

    /// <summary>
    /// 刪除當時之公司名稱快照（PLAT-DEL-004）。
    /// </summary>
    public string CompanyName { get; set; } = null!;

    /// <summary>
    /// 匯出資料交付時間（PLAT-DEL-005）。
    /// </summary>
    public DateTime? ExportDeliveredTime { get; set; }

    /// <summary>
    /// 租戶資料庫清除時間（PLAT-DEL-006 旗標；PLAT-DEL-008 稽核）。
    /// </summary>
    public DateTime? DatabaseDroppedTime { get; set; }

    /// <summary>
    /// 離線備份保存期限到期日（PLAT-DEL-007）。
    /// </summary>
    public DateTime? BackupExpireTime { get; set; }

    /// <summary>
    /// 備註。
    /// </summary>
    public string? Remark { get; set; }

    /// <summary>
    /// 建立人ID。
    /// </summary>
    public Guid CreateUserId { get; set; }

    /// <summary>
    /// 建立人姓名。
    /// </summary>
    public string? CreateUserName { get; set; }

    /// <summary>
    /// 建立時間（= 刪除動作時間，PLAT-DEL-008）。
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
    /// Navigation to the tenant; the code and name snapshots are what identify it if the tenant row
    /// is later removed.
    /// </summary>
    public virtual Tenant Tenant { get; set; } = null!;
}
