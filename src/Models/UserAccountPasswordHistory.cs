namespace Cyrovo.Erp.Catalog.Database.Models;

public partial class UserAccountPasswordHistory
{
    /// <summary>
    /// Each row keeps a previous password hash of a tenant login, used to check new passwords for
    /// reuse.
    /// </summary>
    public Guid UserAccountPasswordHistoryId { get; set; }

    /// <summary>
    /// Catalog DB 之 UserAccount.Id。
    /// </summary>
    public Guid UserAccountId { get; set; }

    /// <summary>
    /// 舊密碼雜湊（每次設定新密碼時之舊值）。
    /// </summary>
    public string PasswordHash { get; set; } = null!;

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
}
