/*
 * Maps nine catalog tables onto EF Core entity types for SQL Server: audit entries, applied schema
 * scripts, tenants and their statuses, tenant members, deletion records, daily usage snapshots,
 * and two password-history tables. OnModelCreating configures each entity in its own block. Each
 * block sets index and constraint names, column lengths and types, server-side defaults and
 * description text, so the model matches those database names exactly. Tenant is the hub:
 * TenantDeletionRecord, TenantMember and TenantUsage point to it through TenantId, and Tenant
 * points to TenantStatus through TenantStatusId.
 */
using Cyrovo.Erp.Catalog.Database.Models;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Cyrovo.Erp.Catalog.Database;

/// <summary>
/// The provider and connection come only from the options handed in. Apart from the sets below, the
/// context keeps no state of its own.
/// </summary>
public class CatalogDbContext : DbContext
{
    /// <summary>
    /// Taking the generic options type keeps options built for another context type from being
    /// passed in here.
    /// </summary>
    public CatalogDbContext(DbContextOptions<CatalogDbContext> options)
        : base(options)
    {
    }

    /// <summary>
    /// Each set is virtual so a test double can override it. Every ToTable call below passes only a
    /// comment, so EF Core takes each table name from these set property names; renaming a property
    /// renames the table the model expects.
    /// </summary>
    public virtual DbSet<AuditLog> AuditLog { get; set; }

    public virtual DbSet<SchemaVersion> SchemaVersion { get; set; }

    public virtual DbSet<Tenant> Tenant { get; set; }

    public virtual DbSet<TenantDeletionRecord> TenantDeletionRecord { get; set; }

    public virtual DbSet<TenantMember> TenantMember { get; set; }

    public virtual DbSet<TenantStatus> TenantStatus { get; set; }

    public virtual DbSet<TenantUsage> TenantUsage { get; set; }

    public virtual DbSet<UserAccountPasswordHistory> UserAccountPasswordHistory { get; set; }

    public virtual DbSet<UserPasswordHistory> UserPasswordHistory { get; set; }

    /// <summary>
    /// EF Core calls this once per context type when it first builds the model and caches the
    /// result. Edits here take effect only in a new process, and the schema changes only through a
    /// migration or script.
    /// </summary>
    protected override void OnModelCreating(ModelBuilder modelBuilder)
    {
        modelBuilder.Entity<AuditLog>(entity =>
        {
            // On SQL Server, the table comment is kept as a description extended property rather
            // than a column, so it does not affect queries.
            entity.ToTable(tb => tb.HasComment("業務稽核日誌（只能新增，不能修改或刪除）"));

            // The explicit index name has to match the index that already exists in the database.
            // Queries that filter or sort audit rows by time can use this index.
            entity.HasIndex(e => e.ActionTime, "IX_AuditLog_ActionTime");

            entity.Property(e => e.AuditLogId).HasComment("業務稽核日誌（只能新增，不能修改或刪除） Id");
            // Values longer than 20 characters are rejected by the database when SaveChanges runs,
            // so any new action name must fit that length.
            entity.Property(e => e.Action)
                .HasMaxLength(20)
                .HasComment("動作：Create / Update / Delete / Confirm / Void / Login / Export 等");
            // The default applies only when the insert leaves the column out. EF Core leaves it
            // out when ActionTime still holds default(DateTime), so an entry created without a
            // time gets getdate() from the server clock. The datetime type stores about 3 ms
            // precision and no offset.
            entity.Property(e => e.ActionTime)
                .HasDefaultValueSql("(getdate())", "DF_AuditLog_ActionTime")
                .HasColumnType("datetime")
                .HasComment("操作時間（台灣時間）");
            entity.Property(e => e.ClientIp)
                .HasMaxLength(50)
                .HasComment("操作者來源 IP");
            // With no length set, these JSON columns map to unbounded text. Large before-and-after
            // snapshots are stored whole.
            entity.Property(e => e.NewValues)
                .HasComment("修改後的值（JSON）；可能含個資");
            entity.Property(e => e.OldValues)
                .HasComment("修改前的值（JSON）；可能含個資");
            entity.Property(e => e.RecordId)
                .HasMaxLength(100)
                .HasComment("異動資料的主鍵值");
            entity.Property(e => e.TableName)
                .HasMaxLength(100)
                .HasComment("異動的資料表名稱");
            entity.Property(e => e.UserId).HasComment("操作者 Id（AspNetUsers.Id）");
            entity.Property(e => e.UserName)
                .HasMaxLength(100)
                .HasComment("操作者顯示名稱");
        });

        modelBuilder.Entity<SchemaVersion>(entity =>
        {
            entity.ToTable(tb => tb.HasComment("已套用的資料庫結構腳本（只能新增）"));

            // Because the index is unique, recording the same script name twice makes SaveChanges
            // throw a DbUpdateException. A script-name lookup therefore finds at most one row.
            entity.HasIndex(e => e.ScriptName, "UX_SchemaVersion_ScriptName").IsUnique();

            entity.Property(e => e.SchemaVersionId).HasComment("已套用的資料庫結構腳本（只能新增） Id");
            entity.Property(e => e.AppliedBy)
                .HasMaxLength(100)
                .HasComment("套用者（部署帳號或工具名稱）");
            entity.Property(e => e.AppliedTime)
                .HasDefaultValueSql("(getdate())", "DF_SchemaVersion_AppliedTime")
                .HasColumnType("datetime")
                .HasComment("套用時間（台灣時間）");
            entity.Property(e => e.ScriptName)
                .HasMaxLength(200)
                .HasComment("腳本檔名，例如 2026-11-11_create_tenant_base.sql");
        });

        modelBuilder.Entity<Tenant>(entity =>
        {
            entity.ToTable(tb => tb.HasComment("租戶（使用本服務的公司）"));

            entity.HasIndex(e => e.TenantStatusId, "IX_Tenant_TenantStatusId");

            // Both unique indexes are checked by the database on save. Whether "t0001" and "T0001"
            // count as the same value depends on the column collation.
            entity.HasIndex(e => e.DatabaseName, "UX_Tenant_DatabaseName").IsUnique();

            entity.HasIndex(e => e.TenantCode, "UX_Tenant_TenantCode").IsUnique();

            // Because the default is server-side, EF Core leaves a Guid.Empty key out of the
            // insert and reads back the value the server generated. newsequentialid() yields
            // ascending GUIDs, which keeps inserts near the end of the key index.
            entity.Property(e => e.TenantId)
                .HasDefaultValueSql("(newsequentialid())", "DF_Tenant_TenantId")
                .HasComment("租戶（使用本服務的公司） Id");
            // ActivatedTime, SuspendedTime and TerminatedTime have no default. The code that
            // changes tenant state has to set them.
            entity.Property(e => e.ActivatedTime)
                .HasColumnType("datetime")
                .HasComment("開通時間（台灣時間）");
            entity.Property(e => e.CompanyName)
                .HasMaxLength(100)
                .HasComment("公司名稱");
            entity.Property(e => e.ContactEmail)
                .HasMaxLength(200)
                .HasComment("【個資】租戶聯絡人 Email");
            entity.Property(e => e.ContactName)
                .HasMaxLength(100)
                .HasComment("【個資】租戶聯絡人姓名");
            entity.Property(e => e.ContactPhone)
                .HasMaxLength(50)
                .HasComment("【個資】租戶聯絡人電話");
            entity.Property(e => e.CreateTime)
                .HasDefaultValueSql("(getdate())", "DF_Tenant_CreateTime")
                .HasColumnType("datetime")
                .HasComment("建立時間（台灣時間）");
            entity.Property(e => e.CreateUserId).HasComment("建立者 Id（AspNetUsers.Id）");
            entity.Property(e => e.CreateUserName)
                .HasMaxLength(100)
                .HasComment("建立者顯示名稱");
            entity.Property(e => e.DatabaseName)
                .HasMaxLength(50)
                .HasComment("租戶資料庫名稱，例如 Erp_T0001，唯一");
            entity.Property(e => e.DbLoginName)
                .HasMaxLength(50)
                .HasComment("租戶資料庫專屬的 SQL 登入帳號");
            // The 1000-character limit bounds the stored ciphertext, not the password, and
            // encryption makes the text longer than its input.
            entity.Property(e => e.DbPasswordEncrypted)
                .HasMaxLength(1000)
                .HasComment("租戶資料庫帳號密碼，以 ASP.NET Core Data Protection 加密後的密文");
            // No query filter is configured on IsDelete. Queries against any of these soft-deleted
            // sets return rows marked 1 unless the query filters them out itself.
            entity.Property(e => e.IsDelete).HasComment("軟刪除旗標：0 = 正常，1 = 已刪除");
            entity.Property(e => e.Remark)
                .HasMaxLength(500)
                .HasComment("備註");
            entity.Property(e => e.SchemaVersion)
                .HasMaxLength(200)
                .HasComment("租戶資料庫最後套用的結構腳本檔名");
            entity.Property(e => e.SuspendedTime)
                .HasColumnType("datetime")
                .HasComment("最近一次停用時間（台灣時間）");
            // Only the length is enforced here. A value such as "1234567A" passes the model, so
            // any digit check happens elsewhere.
            entity.Property(e => e.TaxId)
                .HasMaxLength(8)
                .HasComment("統一編號（8 碼數字）");
            entity.Property(e => e.TenantCode)
                .HasMaxLength(20)
                .HasComment("公司代號，登入時輸入，唯一");
            entity.Property(e => e.TenantStatusId)
                .HasComment("租戶狀態，外鍵指向 TenantStatus.TenantStatusId");
            entity.Property(e => e.TerminatedTime)
                .HasColumnType("datetime")
                .HasComment("終止時間（台灣時間）");
            // This default fires only on insert. An UPDATE leaves UpdateTime unchanged unless the
            // caller sets it.
            entity.Property(e => e.UpdateTime)
                .HasDefaultValueSql("(getdate())", "DF_Tenant_UpdateTime")
                .HasColumnType("datetime")
                .HasComment("最後更新時間（台灣時間）");
            entity.Property(e => e.UpdateUserId).HasComment("最後更新者 Id（AspNetUsers.Id）");
            entity.Property(e => e.UpdateUserName)
                .HasMaxLength(100)
                .HasComment("最後更新者顯示名稱");

            // ClientSetNull makes the database constraint take no action on delete. If a status is
            // deleted while tenants that use it are tracked, EF Core tries to null their
            // TenantStatusId. If that column cannot hold null, SaveChanges fails. A status still
            // referenced by untracked rows is blocked by the foreign key.
            entity.HasOne(d => d.TenantStatus).WithMany(p => p.Tenant)
                .HasForeignKey(d => d.TenantStatusId)
                .OnDelete(DeleteBehavior.ClientSetNull)
                .HasConstraintName("FK_Tenant_TenantStatus");
        });

        modelBuilder.Entity<TenantDeletionRecord>(entity =>
        {
            entity.ToTable(tb => tb.HasComment("租戶刪除紀錄（保留 5 年）"));

            // The index is not unique, so one tenant may have several deletion records.
            entity.HasIndex(e => e.TenantId, "IX_TenantDeletionRecord_TenantId");

            entity.Property(e => e.TenantDeletionRecordId)
                .HasDefaultValueSql("(newsequentialid())", "DF_TenantDeletionRecord_TenantDeletionRecordId")
                .HasComment("租戶刪除紀錄（保留 5 年） Id");
            entity.Property(e => e.BackupExpireTime)
                .HasColumnType("datetime")
                .HasComment("最後一份備份預計過期刪除的時間（台灣時間）");
            // Company name and code are copied into the record rather than read through the Tenant
            // join. The record therefore keeps the values from deletion time even if the Tenant
            // row later changes.
            entity.Property(e => e.CompanyName)
                .HasMaxLength(100)
                .HasComment("刪除當時的公司名稱");
            entity.Property(e => e.CreateTime)
                .HasDefaultValueSql("(getdate())", "DF_TenantDeletionRecord_CreateTime")
                .HasColumnType("datetime")
                .HasComment("建立時間（台灣時間）");
            entity.Property(e => e.CreateUserId).HasComment("建立者 Id（AspNetUsers.Id）");
            entity.Property(e => e.CreateUserName)
                .HasMaxLength(100)
                .HasComment("建立者顯示名稱");
            entity.Property(e => e.DatabaseDroppedTime)
                .HasColumnType("datetime")
                .HasComment("租戶資料庫刪除的時間（台灣時間）");
            entity.Property(e => e.ExportDeliveredTime)
                .HasColumnType("datetime")
                .HasComment("資料匯出檔交付給租戶的時間（台灣時間）");
            entity.Property(e => e.IsDelete).HasComment("軟刪除旗標：0 = 正常，1 = 已刪除");
            entity.Property(e => e.Remark)
                .HasMaxLength(500)
                .HasComment("備註");
            entity.Property(e => e.TenantCode)
                .HasMaxLength(20)
                .HasComment("刪除當時的公司代號");
            entity.Property(e => e.TenantId).HasComment("租戶，外鍵指向 Tenant.TenantId");
            entity.Property(e => e.UpdateTime)
                .HasDefaultValueSql("(getdate())", "DF_TenantDeletionRecord_UpdateTime")
                .HasColumnType("datetime")
                .HasComment("最後更新時間（台灣時間）");
            entity.Property(e => e.UpdateUserId).HasComment("最後更新者 Id（AspNetUsers.Id）");
            entity.Property(e => e.UpdateUserName)
                .HasMaxLength(100)
                .HasComment("最後更新者顯示名稱");

            // As with the status link, deleting a Tenant does not cascade here. Its deletion
            // records keep the row from being removed until they are dealt with.
            entity.HasOne(d => d.Tenant).WithMany(p => p.TenantDeletionRecord)
                .HasForeignKey(d => d.TenantId)
                .OnDelete(DeleteBehavior.ClientSetNull)
                .HasConstraintName("FK_TenantDeletionRecord_Tenant");
        });

        modelBuilder.Entity<TenantMember>(entity =>
        {
            entity.ToTable(tb => tb.HasComment("帳號屬於哪些公司（登入後選公司，ADR-0014）"));

            // Both composite indexes below lead with TenantId. This separate index serves lookups
            // of every tenant an account belongs to.
            entity.HasIndex(e => e.UserAccountId, "IX_TenantMember_UserAccountId");

            // Within one tenant, a TenantUserId and a UserAccountId each appear at most once.
            // IsDelete is not part of either index. A member marked 1 still holds the pair, so
            // adding account A to tenant T again as a new row fails, while reusing the old row
            // succeeds.
            entity.HasIndex(e => new { e.TenantId, e.TenantUserId }, "UX_TenantMember_TenantId_TenantUserId").IsUnique();

            entity.HasIndex(e => new { e.TenantId, e.UserAccountId }, "UX_TenantMember_TenantId_UserAccountId").IsUnique();

            entity.Property(e => e.TenantMemberId)
                .HasDefaultValueSql("(newsequentialid())", "DF_TenantMember_TenantMemberId")
                .HasComment("帳號與公司對應 Id");
            entity.Property(e => e.CreateTime)
                .HasDefaultValueSql("(getdate())", "DF_TenantMember_CreateTime")
                .HasColumnType("datetime")
                .HasComment("建立時間（台灣時間）");
            entity.Property(e => e.CreateUserId).HasComment("建立者 Id");
            entity.Property(e => e.CreateUserName)
                .HasMaxLength(100)
                .HasComment("建立者顯示名稱");
            entity.Property(e => e.IsDelete).HasComment("軟刪除旗標：0 = 正常，1 = 已移出該公司");
            entity.Property(e => e.TenantId).HasComment("公司，外鍵指向 Tenant.TenantId");
            entity.Property(e => e.TenantUserId).HasComment("該公司資料庫的使用者 Id（AspNetUsers.Id）；權限、稽核用這個 Id");
            entity.Property(e => e.UpdateTime)
                .HasDefaultValueSql("(getdate())", "DF_TenantMember_UpdateTime")
                .HasColumnType("datetime")
                .HasComment("最後更新時間（台灣時間）");
            entity.Property(e => e.UpdateUserId).HasComment("最後更新者 Id");
            entity.Property(e => e.UpdateUserName)
                .HasMaxLength(100)
                .HasComment("最後更新者顯示名稱");
            // This context has no UserAccount set and configures no relationship here. To the
            // model, UserAccountId is a plain column.
            entity.Property(e => e.UserAccountId).HasComment("帳號，外鍵指向 UserAccount.Id");

            entity.HasOne(d => d.Tenant).WithMany(p => p.TenantMember)
                .HasForeignKey(d => d.TenantId)
                .OnDelete(DeleteBehavior.ClientSetNull)
                .HasConstraintName("FK_TenantMember_Tenant");
        });

        modelBuilder.Entity<TenantStatus>(entity =>
        {
            entity.ToTable(tb => tb.HasComment("租戶狀態"));

            // The unique Code gives each status a stable key for lookups that does not depend on
            // its generated Id.
            entity.HasIndex(e => e.Code, "UX_TenantStatus_Code").IsUnique();

            entity.Property(e => e.TenantStatusId).HasComment("租戶狀態 Id");
            entity.Property(e => e.Code)
                .HasMaxLength(50)
                .HasComment("代碼（唯一）");
            // If IsActive is a non-nullable bool, false is its CLR default. EF Core then leaves
            // the column out of the insert and the database stores true, so a status added with
            // IsActive = false reads back as active until a later update.
            entity.Property(e => e.IsActive)
                .HasDefaultValue(true, "DF_TenantStatus_IsActive")
                .HasComment("是否啟用：1 = 啟用，0 = 停用");
            entity.Property(e => e.Name)
                .HasMaxLength(100)
                .HasComment("名稱");
            entity.Property(e => e.Sort).HasComment("排序，數字小的在前");
        });

        modelBuilder.Entity<TenantUsage>(entity =>
        {
            entity.ToTable(tb => tb.HasComment("租戶每日用量快照"));

            entity.HasIndex(e => e.TenantId, "IX_TenantUsage_TenantId");

            // The unique pair means one snapshot per tenant per UsageDate value. Because the
            // column is datetime, the whole value is compared: 00:00 and 10:00 on the same day are
            // two distinct keys unless callers strip the time first.
            entity.HasIndex(e => new { e.TenantId, e.UsageDate }, "UX_TenantUsage_TenantId_UsageDate").IsUnique();

            entity.Property(e => e.TenantUsageId)
                .HasDefaultValueSql("(newsequentialid())", "DF_TenantUsage_TenantUsageId")
                .HasComment("租戶每日用量快照 Id");
            entity.Property(e => e.ActiveUserCount).HasComment("最近 30 天有登入的使用者數");
            entity.Property(e => e.CreateTime)
                .HasDefaultValueSql("(getdate())", "DF_TenantUsage_CreateTime")
                .HasColumnType("datetime")
                .HasComment("建立時間（台灣時間）");
            entity.Property(e => e.CreateUserId).HasComment("建立者 Id（AspNetUsers.Id）");
            entity.Property(e => e.CreateUserName)
                .HasMaxLength(100)
                .HasComment("建立者顯示名稱");
            // Sizes are kept to two decimal places; for example, 12.5 is stored as 12.50. Up to 16
            // digits fit before the point.
            entity.Property(e => e.DatabaseSizeMb)
                .HasColumnType("decimal(18, 2)")
                .HasComment("租戶資料庫大小（MB）");
            entity.Property(e => e.IsDelete).HasComment("軟刪除旗標：0 = 正常，1 = 已刪除");
            entity.Property(e => e.TenantId).HasComment("租戶，外鍵指向 Tenant.TenantId");
            entity.Property(e => e.UpdateTime)
                .HasDefaultValueSql("(getdate())", "DF_TenantUsage_UpdateTime")
                .HasColumnType("datetime")
                .HasComment("最後更新時間（台灣時間）");
            entity.Property(e => e.UpdateUserId).HasComment("最後更新者 Id（AspNetUsers.Id）");
            entity.Property(e => e.UpdateUserName)
                .HasMaxLength(100)
                .HasComment("最後更新者顯示名稱");
            entity.Property(e => e.UsageDate)
                .HasColumnType("datetime")
                .HasComment("統計日期（台灣時間，只用日期部分）");
            entity.Property(e => e.UserCount).HasComment("啟用中的使用者數");

            entity.HasOne(d => d.Tenant).WithMany(p => p.TenantUsage)
                .HasForeignKey(d => d.TenantId)
                .OnDelete(DeleteBehavior.ClientSetNull)
                .HasConstraintName("FK_TenantUsage_Tenant");
        });

        // Only an index on UserAccountId is configured, with no relationship. That index serves
        // reading the most recent hashes for one account to compare against a new password.
        modelBuilder.Entity<UserAccountPasswordHistory>(entity =>
        {
            entity.ToTable(tb => tb.HasComment("帳號密碼歷史（SR-AU03 新密碼不得與前 3 次相同）"));

            entity.HasIndex(e => e.UserAccountId, "IX_UserAccountPasswordHistory_UserAccountId");

            entity.Property(e => e.UserAccountPasswordHistoryId)
                .HasDefaultValueSql("(newsequentialid())", "DF_UserAccountPasswordHistory_UserAccountPasswordHistoryId")
                .HasComment("帳號密碼歷史 Id");
            entity.Property(e => e.CreateTime)
                .HasDefaultValueSql("(getdate())", "DF_UserAccountPasswordHistory_CreateTime")
                .HasColumnType("datetime")
                .HasComment("建立時間（台灣時間）");
            entity.Property(e => e.CreateUserId).HasComment("建立者 Id（帳號 Id 或平台管理者 Id）");
            entity.Property(e => e.CreateUserName)
                .HasMaxLength(100)
                .HasComment("建立者顯示名稱");
            entity.Property(e => e.IsDelete).HasComment("軟刪除旗標：0 = 正常，1 = 已刪除");
            // With no length given, the hash column is unbounded. The length of the hash format
            // does not affect the schema.
            entity.Property(e => e.PasswordHash)
                .HasComment("當時的密碼雜湊值（不可還原）");
            entity.Property(e => e.UpdateTime)
                .HasDefaultValueSql("(getdate())", "DF_UserAccountPasswordHistory_UpdateTime")
                .HasColumnType("datetime")
                .HasComment("最後更新時間（台灣時間）");
            entity.Property(e => e.UpdateUserId).HasComment("最後更新者 Id");
            entity.Property(e => e.UpdateUserName)
                .HasMaxLength(100)
                .HasComment("最後更新者顯示名稱");
            entity.Property(e => e.UserAccountId).HasComment("帳號 Id，外鍵指向 UserAccount.Id");
        });

        // This block follows the same pattern as the one above but is keyed by UserId instead of
        // UserAccountId. It has its own index and default constraint names.
        modelBuilder.Entity<UserPasswordHistory>(entity =>
        {
            entity.ToTable(tb => tb.HasComment("使用者密碼歷史（SR-AU03 新密碼不得與前 3 次相同）"));

            entity.HasIndex(e => e.UserId, "IX_UserPasswordHistory_UserId");

            entity.Property(e => e.UserPasswordHistoryId)
                .HasDefaultValueSql("(newsequentialid())", "DF_UserPasswordHistory_UserPasswordHistoryId")
                .HasComment("使用者密碼歷史（SR-AU03 新密碼不得與前 3 次相同） Id");
            entity.Property(e => e.CreateTime)
                .HasDefaultValueSql("(getdate())", "DF_UserPasswordHistory_CreateTime")
                .HasColumnType("datetime")
                .HasComment("建立時間（台灣時間）");
            entity.Property(e => e.CreateUserId).HasComment("建立者 Id（AspNetUsers.Id）");
            entity.Property(e => e.CreateUserName)
                .HasMaxLength(100)
                .HasComment("建立者顯示名稱");
            entity.Property(e => e.IsDelete).HasComment("軟刪除旗標：0 = 正常，1 = 已刪除");
            entity.Property(e => e.PasswordHash)
                .HasComment("當時的密碼雜湊值（不可還原）");
            entity.Property(e => e.UpdateTime)
                .HasDefaultValueSql("(getdate())", "DF_UserPasswordHistory_UpdateTime")
                .HasColumnType("datetime")
                .HasComment("最後更新時間（台灣時間）");
            entity.Property(e => e.UpdateUserId).HasComment("最後更新者 Id（AspNetUsers.Id）");
            entity.Property(e => e.UpdateUserName)
                .HasMaxLength(100)
                .HasComment("最後更新者顯示名稱");
            // No relationship is configured for UserId in this context. The model does not check
            // that the referenced user exists.
            entity.Property(e => e.UserId).HasComment("使用者 Id，外鍵指向 AspNetUsers.Id");
        });
    }
}
