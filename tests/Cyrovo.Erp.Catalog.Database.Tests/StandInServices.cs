/*
 * Builds the provider that the catalog and identity tests share; the caller owns both the open
 * connection and the returned provider and disposes them.
 */
using Cyrovo.Erp.Catalog.Database.ApplicationDB;
using Cyrovo.Erp.Catalog.Database.Stubs;
using Microsoft.Data.Sqlite;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;

namespace Cyrovo.Erp.Catalog.Database.Tests;

// The three contexts on the SQL Server stand-in's one connection, with Identity joined as a host
// application does it, and their tables created.
static class StandInServices
{
    public static ServiceProvider Build(SqliteConnection connection)
    {
        var services = new ServiceCollection().AddLogging();
        services.AddDbContext<CatalogDbContext>(options => options.UseSqlite(connection));
        services.AddDbContext<PlatformDbContext>(options => options.UseSqlite(connection));
        services.AddDbContext<AccountDbContext>(options => options.UseSqlite(connection));
        // Each AddIdentityCore registers managers for its own user type, PlatformUser with roles
        // on PlatformDbContext and UserAccount on AccountDbContext, so both kinds of user resolve
        // from one provider.
        services.AddIdentityCore<PlatformUser>().AddRoles<PlatformRole>().AddEntityFrameworkStores<PlatformDbContext>();
        services.AddIdentityCore<UserAccount>().AddEntityFrameworkStores<AccountDbContext>();
        var provider = services.BuildServiceProvider();
        // The scope serves only table creation and is disposed before returning; the tables remain
        // because the database lives on the caller's connection.
        using var scope = provider.CreateScope();
        SqlServerStandIn.CreateTables(scope.ServiceProvider.GetRequiredService<CatalogDbContext>());
        SqlServerStandIn.CreateTables(scope.ServiceProvider.GetRequiredService<PlatformDbContext>());
        SqlServerStandIn.CreateTables(scope.ServiceProvider.GetRequiredService<AccountDbContext>());
        return provider;
    }
}
