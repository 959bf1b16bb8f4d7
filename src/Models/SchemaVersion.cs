/*
 * Record of one SQL script applied to the Catalog database, with when it ran and who ran it.
 */
namespace Cyrovo.Erp.Catalog.Database.Models;

public partial class SchemaVersion
{
    public long SchemaVersionId { get; set; }

    /// <summary>
    /// SQL 腳本檔名（含副檔名）；每個腳本只記錄一次。
    /// </summary>
    public string ScriptName { get; set; } = null!;

    public DateTime AppliedTime { get; set; }

    /// <summary>
    /// 操作壓縮包的作業員/工具名稱。
    /// </summary>
    public string? AppliedBy { get; set; }
}
