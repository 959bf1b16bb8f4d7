/*
 * Registers all three Catalog database contexts against one SQL Server connection string read from
 * configuration, so they all work on the same database.
 */
using Cyrovo.Erp.Catalog.Database.ApplicationDB;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;

namespace Cyrovo.Erp.Catalog.Database.Extensions;

public static class ServiceCollections
{
    public static IServiceCollection AddCatalogDBDI(this IServiceCollection Services, IConfiguration Configuration)
    {
        // Throws during registration when ConnectionStrings:Catalog is absent, rather than later
        // when a context is first resolved.
        var catalogConn = Configuration.GetConnectionString("Catalog")
            ?? throw new InvalidOperationException("缺少連線字串 ConnectionStrings:Catalog（請用環境變數 ConnectionStrings__Catalog 提供）");

        Services.AddDbContext<CatalogDbContext>(options => options.UseSqlServer(catalogConn));
        Services.AddDbContext<PlatformDbContext>(options => options.UseSqlServer(catalogConn));
        Services.AddDbContext<AccountDbContext>(options => options.UseSqlServer(catalogConn));
        return Services;
    }
}
