namespace Cyrovo.Erp.Catalog.Database.Models;

public partial class AuditLog
{
    /// <summary>
    /// Key of an append-only change record; UserName is stored alongside UserId so the log still
    /// reads correctly if the account is later renamed.
    /// </summary>
    public long AuditLogId { get; set; }

    public string TableName { get; set; } = null!;

    /// <summary>
    /// 異動資料列的識別碼（PK 值，字串化）。
    /// </summary>
    public string RecordId { get; set; } = null!;

    /// <summary>
    /// 異動類型（Insert/Update/Delete）。
    /// </summary>
    public string Action { get; set; } = null!;

    /// <summary>
    /// 異動前值（JSON 或逗號分隔）。
    /// </summary>
    public string? OldValues { get; set; }

    /// <summary>
    /// 異動後值（JSON 或逗號分隔）。
    /// </summary>
    public string? NewValues { get; set; }

    /// <summary>
    /// The account that made the change; depending on who acted, it may refer to either a tenant
    /// account or a staff account.
    /// </summary>
    public Guid UserId { get; set; }

    public string UserName { get; set; } = null!;

    public string? ClientIp { get; set; }

    public DateTime ActionTime { get; set; }
}
