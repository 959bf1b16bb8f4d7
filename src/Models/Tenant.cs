namespace Cyrovo.Erp.Catalog.Database.Models;

public partial class Tenant
{
    /// <summary>
    /// Primary key of the tenant; members, usage rows and deletion records all reference it.
    /// </summary>
    public Guid TenantId { get; set; }

    /// <summary>
    /// 租戶代號，全域唯一；亦為容器對外識別與子網域後綴（稽核:PLAT-TNT-007）。
    /// </summary>
    public string TenantCode { get; set; } = null!;

    /// <summary>
    /// 公司名稱（法定完整名稱；稽核:PLAT-TNT-003）。
    /// </summary>
    public string CompanyName { get; set; } = null!;

    /// <summary>
    /// 統一編號；未填寫時為 NULL（稽核:PLAT-TNT-004，DDL 為 NULL）。
    /// </summary>
    public string? TaxId { get; set; }

    /// <summary>
    /// 該租戶專屬資料庫名稱；於建立租戶時產生（稽核:PLAT-TNT-009）。
    /// </summary>
    public string DatabaseName { get; set; } = null!;

    /// <summary>
    /// 該租戶專屬資料庫的登入帳號。
    /// </summary>
    public string? DbLoginName { get; set; }

    /// <summary>
    /// 該租戶專屬資料庫密碼的加密值；不得記錄於 log，不得對外暴露。
    /// </summary>
    public string? DbPasswordEncrypted { get; set; }

    /// <summary>
    /// 營運狀態 ID（外鍵，參照 TenantStatus）（稽核:PLAT-TNT-001）。
    /// </summary>
    public long TenantStatusId { get; set; }

    /// <summary>
    /// 本租戶已套用之 Schema 版號（稽核:PLAT-TNT-005）。
    /// </summary>
    public string? SchemaVersion { get; set; }

    /// <summary>
    /// 聯絡人姓名。
    /// </summary>
    public string? ContactName { get; set; }

    /// <summary>
    /// 聯絡人電子郵件。
    /// </summary>
    public string? ContactEmail { get; set; }

    /// <summary>
    /// 聯絡人電話。
    /// </summary>
    public string? ContactPhone { get; set; }

    /// <summary>
    /// 由「試用」進入「啟用」的時點（稽核:PLAT-TNT-002）。
    /// </summary>
    public DateTime? ActivatedTime { get; set; }

    /// <summary>
    /// 由「啟用」進入「暫停」的時點（稽核:PLAT-TNT-002）。
    /// </summary>
    public DateTime? SuspendedTime { get; set; }

    /// <summary>
    /// 由「暫停」進入「終止」的時點（稽核:PLAT-TNT-002）。
    /// </summary>
    public DateTime? TerminatedTime { get; set; }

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
    /// Required navigation; TenantStatusId must match an existing TenantStatus row.
    /// </summary>
    public virtual TenantStatus TenantStatus { get; set; } = null!;

    /// <summary>
    /// Deletion records hang off the tenant here, yet each one also keeps its own copy of the
    /// tenant code and name.
    /// </summary>
    public virtual ICollection<TenantDeletionRecord> TenantDeletionRecord { get; set; } = new List<TenantDeletionRecord>();

    public virtual ICollection<TenantMember> TenantMember { get; set; } = new List<TenantMember>();

    public virtual ICollection<TenantUsage> TenantUsage { get; set; } = new List<TenantUsage>();
}
