namespace Cyrovo.Erp.Catalog.Database.Models;

public partial class UserPasswordHistory
{
    /// <summary>
    /// Previous password hashes for a user; UserId has no navigation or foreign key configured in
    /// this model.
    /// </summary>
    public Guid UserPasswordHistoryId { get; set; }

    /// <summary>
    /// 使用者帳號 Id。
    /// </summary>
    public Guid UserId { get; set; }

    /// <summary>
    /// 舊密碼雜湊（舊密碼 hash）。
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
