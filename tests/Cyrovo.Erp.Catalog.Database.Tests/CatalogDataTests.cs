/*
 * Tests that the catalog model stores a tenant with its status and dependent rows. They also check
 * that the database refuses duplicate codes and keys, and a tenant pointing to no status. xUnit
 * builds a new instance for each test, so every test gets its own connection and an empty
 * database, which Dispose releases. Each step takes a new context from NewContext, so reads come
 * from the database and a refused insert does not linger in later steps.
 */
using Cyrovo.Erp.Catalog.Database.Models;
using Cyrovo.Erp.Catalog.Database.Stubs;
using Microsoft.Data.Sqlite;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;

namespace Cyrovo.Erp.Catalog.Database.Tests;

// CatalogDbContext on the SQL Server stand-in.
public class CatalogDataTests : IDisposable
{
    /// <summary>
    /// Field initializers run before the constructor body, so the connection is open when
    /// StandInServices.Build creates the tables on it.
    /// </summary>
    readonly SqliteConnection connection = SqlServerStandIn.Open();
    readonly ServiceProvider provider;

    public CatalogDataTests() => provider = StandInServices.Build(connection);

    public void Dispose()
    {
        provider.Dispose();
        // Disposing the connection last drops the in-memory database with it.
        connection.Dispose();
    }

    CatalogDbContext NewContext() => provider.CreateScope().ServiceProvider.GetRequiredService<CatalogDbContext>();

    Tenant SaveTenant(string code, bool isDelete = false)
    {
        using var context = NewContext();
        // An existing ACTIVE status is reused because a second status with that Code is refused,
        // as the duplicate test checks; on the first call a new one is inserted with the tenant.
        var status = context.TenantStatus.SingleOrDefault(s => s.Code == "ACTIVE")
            ?? new TenantStatus { Code = "ACTIVE", Name = "啟用", Sort = 1 };
        var tenant = new Tenant { TenantCode = code, CompanyName = "測試公司", DatabaseName = "Erp_" + code, TenantStatus = status, IsDelete = isDelete };
        context.Tenant.Add(tenant);
        context.SaveChanges();
        // After SaveChanges the returned tenant holds the TenantId, TenantStatusId and CreateTime
        // filled in by the database.
        return tenant;
    }

    void AssertRefused(object entity)
    {
        using var context = NewContext();
        // Add(object) finds the entity type from the runtime type, so one helper serves tenants,
        // statuses, members, usage rows and script records.
        context.Add(entity);
        Assert.Throws<DbUpdateException>(() => context.SaveChanges());
    }

    [Fact]
    public void Tenant_IsStoredWithItsStatusMembersUsageAndDeletionRecords()
    {
        var tenant = SaveTenant("T0001");
        // The stand-in's newsequentialid() gives time-ordered (version 7) Guids; EF's own are version 4.
        Assert.Equal(7, tenant.TenantId.Version);
        // The database's getdate() returns DateTime.Now on this connection, the same local clock
        // the test reads, so a freshly saved tenant lands inside the one-minute window.
        Assert.InRange(tenant.CreateTime, DateTime.Now.AddMinutes(-1), DateTime.Now);

        var accountId = Guid.NewGuid();
        using (var context = NewContext())
        {
            context.TenantMember.Add(new TenantMember { TenantId = tenant.TenantId, UserAccountId = accountId, TenantUserId = Guid.NewGuid() });
            context.TenantUsage.Add(new TenantUsage { TenantId = tenant.TenantId, UsageDate = DateTime.Today, UserCount = 3, DatabaseSizeMb = 12.5m });
            context.TenantDeletionRecord.Add(new TenantDeletionRecord { TenantId = tenant.TenantId, TenantCode = "T0001", CompanyName = "測試公司" });
            context.SaveChanges();
        }

        using var fresh = NewContext();
        // A context with nothing tracked makes the Include calls load all four related sets from
        // their tables.
        var read = fresh.Tenant
            .Include(t => t.TenantStatus).Include(t => t.TenantMember).Include(t => t.TenantUsage).Include(t => t.TenantDeletionRecord)
            .Single(t => t.TenantId == tenant.TenantId);
        Assert.Equal("ACTIVE", read.TenantStatus.Code);
        Assert.Equal(accountId, Assert.Single(read.TenantMember).UserAccountId);
        Assert.Equal(12.5m, Assert.Single(read.TenantUsage).DatabaseSizeMb);
        // The record was added without an Id, so a non-empty one shows the column default filled
        // it.
        Assert.NotEqual(Guid.Empty, Assert.Single(read.TenantDeletionRecord).TenantDeletionRecordId);
    }

    [Fact]
    public void Catalog_RefusesDuplicatesAndAMissingStatus()
    {
        // The stored tenant is flagged IsDelete, so the refusals below show that the unique rules
        // still count flagged rows.
        var deleted = SaveTenant("T0001", isDelete: true);
        var statusId = deleted.TenantStatusId;
        // First a repeated TenantCode, then the deleted tenant's DatabaseName again, then a status
        // id no row has, which the foreign key refuses.
        AssertRefused(new Tenant { TenantCode = "T0001", CompanyName = "同代號", DatabaseName = "Erp_Other", TenantStatusId = statusId });
        AssertRefused(new Tenant { TenantCode = "T0002", CompanyName = "同資料庫", DatabaseName = "Erp_T0001", TenantStatusId = statusId });
        AssertRefused(new Tenant { TenantCode = "T0003", CompanyName = "無狀態", DatabaseName = "Erp_T0003", TenantStatusId = statusId + 100 });

        // The Code alone causes the refusal here, since SaveTenant already stored ACTIVE.
        AssertRefused(new TenantStatus { Code = "ACTIVE", Name = "同代碼" });

        var (accountId, tenantUserId) = (Guid.NewGuid(), Guid.NewGuid());
        using (var context = NewContext())
        {
            // These rows are saved first, so each insert below repeats one of their values.
            context.TenantMember.Add(new TenantMember { TenantId = deleted.TenantId, UserAccountId = accountId, TenantUserId = tenantUserId, IsDelete = true });
            context.TenantUsage.Add(new TenantUsage { TenantId = deleted.TenantId, UsageDate = DateTime.Today });
            context.SchemaVersion.Add(new SchemaVersion { ScriptName = "2026-11-11_create_tenant_base.sql" });
            context.SaveChanges();
        }
        // Same tenant and account, then the same TenantUserId under another account, then the same
        // tenant and date: each is refused although the stored member is flagged IsDelete.
        AssertRefused(new TenantMember { TenantId = deleted.TenantId, UserAccountId = accountId, TenantUserId = Guid.NewGuid() });
        AssertRefused(new TenantMember { TenantId = deleted.TenantId, UserAccountId = Guid.NewGuid(), TenantUserId = tenantUserId });
        AssertRefused(new TenantUsage { TenantId = deleted.TenantId, UsageDate = DateTime.Today });
        AssertRefused(new SchemaVersion { ScriptName = "2026-11-11_create_tenant_base.sql" });
    }
}
