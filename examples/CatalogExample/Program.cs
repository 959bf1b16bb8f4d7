/*
 * Registers the catalog library from environment variables and prints the SQL Server create
 * scripts of its three contexts. It then stores one tenant with a member account on an in-memory
 * SQLite database and reads it back. The account is created first, so its Id can link the
 * TenantMember row. Exit codes are 2 for wrong arguments, 1 for a configuration or account error,
 * and 0 on success.
 */
using Cyrovo.Erp.Catalog.Database;
using Cyrovo.Erp.Catalog.Database.ApplicationDB;
using Cyrovo.Erp.Catalog.Database.Extensions;
using Cyrovo.Erp.Catalog.Database.Models;
using Cyrovo.Erp.Catalog.Database.Stubs;
using Microsoft.AspNetCore.Identity;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;

// Exactly three arguments are required, so a company name with spaces must be quoted to stay one
// argument.
if (args.Length != 3)
{
    Console.Error.WriteLine("usage: CatalogExample CODE \"COMPANY NAME\" EMAIL   (with ConnectionStrings__Catalog set)");
    return 2;
}
var (code, companyName, email) = (args[0], args[1], args[2]);

// As a host application does it: configuration from environment variables, then the library's
// registration, which refuses to go on without ConnectionStrings:Catalog.
var services = new ServiceCollection();
try
{
    // The environment variables provider turns a variable named ConnectionStrings__Catalog into
    // the key ConnectionStrings:Catalog, which is the key the registration reads.
    services.AddCatalogDBDI(new ConfigurationBuilder().AddEnvironmentVariables().Build());
}
catch (InvalidOperationException error)
{
    Console.Error.WriteLine(error.Message);
    return 1;
}

// Together, the three create scripts are the catalog database's schema on SQL Server.
using (var provider = services.BuildServiceProvider())
{
    // GenerateCreateScript builds each script from the model alone and opens no connection, so
    // this block runs without a SQL Server; the SQL Server provider is disposed once the scripts
    // are printed.
    Console.WriteLine(provider.GetRequiredService<CatalogDbContext>().Database.GenerateCreateScript());
    Console.WriteLine(provider.GetRequiredService<PlatformDbContext>().Database.GenerateCreateScript());
    Console.WriteLine(provider.GetRequiredService<AccountDbContext>().Database.GenerateCreateScript());
}

// SQL Server does not run here, so the tenant is stored and read on its stand-in.
using var connection = SqlServerStandIn.Open();
// This collection is separate from the SQL Server one above. Both contexts get the same open
// connection, so they share one in-memory database that lasts until the connection is disposed at
// the end of the program.
var standIn = new ServiceCollection().AddLogging();
standIn.AddDbContext<CatalogDbContext>(options => options.UseSqlite(connection));
standIn.AddDbContext<AccountDbContext>(options => options.UseSqlite(connection));
standIn.AddIdentityCore<UserAccount>().AddEntityFrameworkStores<AccountDbContext>();
using var store = standIn.BuildServiceProvider();

using (var scope = store.CreateScope())
{
    var catalog = scope.ServiceProvider.GetRequiredService<CatalogDbContext>();
    // The tables must exist before UserManager or the catalog context writes anything.
    SqlServerStandIn.CreateTables(catalog);
    SqlServerStandIn.CreateTables(scope.ServiceProvider.GetRequiredService<AccountDbContext>());

    var account = new UserAccount { UserName = email, Email = email, DisplayName = companyName };
    // account.Id is read below only after CreateAsync has saved the account, so it holds the key
    // as stored.
    var created = await scope.ServiceProvider.GetRequiredService<UserManager<UserAccount>>().CreateAsync(account);
    if (!created.Succeeded)
    {
        // Identity reports failures such as a rejected user name as IdentityResult errors, not
        // exceptions; each description is printed on its own line.
        Console.Error.WriteLine(string.Join(Environment.NewLine, created.Errors.Select(e => e.Description)));
        return 1;
    }

    var tenant = new Tenant
    {
        TenantCode = code,
        CompanyName = companyName,
        DatabaseName = "Erp_" + code,
        TenantStatus = new TenantStatus { Code = "ACTIVE", Name = "啟用", Sort = 1 },
    };
    // TenantUserId is the account's Id in the tenant's own database, which this example has not.
    catalog.TenantMember.Add(new TenantMember { Tenant = tenant, UserAccountId = account.Id, TenantUserId = Guid.NewGuid() });
    // The member reaches the tenant, and the tenant reaches the new status, through navigations,
    // so this one save inserts status, tenant and member in foreign-key order; column defaults
    // fill TenantId and CreateTime.
    await catalog.SaveChangesAsync();
}

// A new scope gives a context with nothing tracked, so the tenant below is read from the database
// rather than from the objects just saved.
using (var scope = store.CreateScope())
{
    // SingleAsync throws when no tenant or more than one matches; the unique index on TenantCode
    // keeps it to at most one.
    var stored = await scope.ServiceProvider.GetRequiredService<CatalogDbContext>().Tenant
        .Include(t => t.TenantStatus).Include(t => t.TenantMember)
        .SingleAsync(t => t.TenantCode == code);
    Console.WriteLine($"Tenant {stored.TenantId} {stored.TenantCode} {stored.CompanyName} {stored.TenantStatus.Code} {stored.CreateTime:yyyy-MM-dd HH:mm:ss}");
    var users = scope.ServiceProvider.GetRequiredService<UserManager<UserAccount>>();
    foreach (var member in stored.TenantMember)
    {
        // FindByIdAsync takes the key as a string and gives null when no account has it, which the
        // ?. below guards.
        var user = await users.FindByIdAsync(member.UserAccountId.ToString());
        Console.WriteLine($"Member {member.UserAccountId} {user?.Email}");
    }
}
return 0;
