/*
 * Tests AddCatalogDBDI with configuration built in memory. It registers the three contexts on SQL
 * Server with the given connection string, and it throws when that string is absent. The generated
 * create scripts are checked for the expected table, index, constraint and column definitions.
 * None of these steps opens a connection, so no server needs to run.
 */
using Cyrovo.Erp.Catalog.Database.ApplicationDB;
using Cyrovo.Erp.Catalog.Database.Extensions;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;

namespace Cyrovo.Erp.Catalog.Database.Tests;

// AddCatalogDBDI on the real SQL Server provider; no server is contacted.
public class RegistrationTests
{
    /// <summary>
    /// The server named here is never reached; resolving contexts and generating scripts only read
    /// the string.
    /// </summary>
    const string ConnectionString = "Data Source=catalog.invalid;Initial Catalog=Catalog;Integrated Security=True";

    /// <summary>
    /// The colon-separated key is how configuration addresses the Catalog entry under
    /// ConnectionStrings.
    /// </summary>
    static ServiceProvider Register() => new ServiceCollection()
        .AddCatalogDBDI(new ConfigurationBuilder()
            .AddInMemoryCollection(new Dictionary<string, string?> { ["ConnectionStrings:Catalog"] = ConnectionString })
            .Build())
        .BuildServiceProvider();

    [Fact]
    public void AddCatalogDBDI_RegistersTheThreeContextsOnTheCatalogConnection()
    {
        using var provider = Register();
        DbContext[] contexts =
        [
            provider.GetRequiredService<CatalogDbContext>(),
            provider.GetRequiredService<PlatformDbContext>(),
            provider.GetRequiredService<AccountDbContext>(),
        ];
        foreach (var context in contexts)
        {
            Assert.True(context.Database.IsSqlServer());
            // StartsWith rather than Equal lets the registration append settings after the
            // configured string and still pass.
            Assert.StartsWith(ConnectionString, context.Database.GetConnectionString());
        }
    }

    [Fact]
    public void AddCatalogDBDI_WithoutTheConnectionString_Throws()
    {
        var error = Assert.Throws<InvalidOperationException>(
            () => new ServiceCollection().AddCatalogDBDI(new ConfigurationBuilder().Build()));
        Assert.Contains("ConnectionStrings:Catalog", error.Message);
    }

    [Fact]
    public void CreateScripts_HoldTheNamedObjects()
    {
        using var provider = Register();
        var catalog = provider.GetRequiredService<CatalogDbContext>().Database.GenerateCreateScript();
        var platform = provider.GetRequiredService<PlatformDbContext>().Database.GenerateCreateScript();
        var account = provider.GetRequiredService<AccountDbContext>().Database.GenerateCreateScript();

        // These are exact SQL fragments from SQL Server's script generator, so renaming a
        // constraint or index, or changing a column type in the model, breaks these checks.
        Assert.Contains("[TenantId] uniqueidentifier NOT NULL CONSTRAINT [DF_Tenant_TenantId] DEFAULT ((newsequentialid()))", catalog);
        Assert.Contains("CREATE UNIQUE INDEX [UX_Tenant_TenantCode] ON [Tenant] ([TenantCode])", catalog);
        Assert.Contains("CONSTRAINT [FK_Tenant_TenantStatus] FOREIGN KEY ([TenantStatusId]) REFERENCES [TenantStatus] ([TenantStatusId])", catalog);
        Assert.Contains("[DatabaseSizeMb] decimal(18,2) NOT NULL", catalog);
        Assert.Contains("CREATE UNIQUE INDEX [UserAccountEmailIndex] ON [UserAccount] ([NormalizedEmail])", account);
        Assert.Contains("CREATE TABLE [AspNetRoles]", platform);
        Assert.Contains("[Description] nvarchar(200) NULL", platform);
    }
}
