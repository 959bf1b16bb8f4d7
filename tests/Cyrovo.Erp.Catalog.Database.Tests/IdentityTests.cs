/*
 * Tests Identity's UserManager and RoleManager against the platform and account contexts: a staff
 * user with a role, and a user account looked up by email. Each test opens its own connection and
 * provider, so its database starts empty. Reads happen in a second scope, so the data comes from
 * the database rather than from tracked objects.
 */
using Cyrovo.Erp.Catalog.Database.ApplicationDB;
using Cyrovo.Erp.Catalog.Database.Stubs;
using Microsoft.AspNetCore.Identity;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;

namespace Cyrovo.Erp.Catalog.Database.Tests;

// Staff and tenant accounts through Identity's managers, on the SQL Server stand-in.
public class IdentityTests
{
    [Fact]
    public async Task StaffUser_IsCreatedWithItsRoleAndFoundByName()
    {
        using var connection = SqlServerStandIn.Open();
        using var provider = StandInServices.Build(connection);
        using (var scope = provider.CreateScope())
        {
            var roles = scope.ServiceProvider.GetRequiredService<RoleManager<PlatformRole>>();
            Assert.True((await roles.CreateAsync(new PlatformRole { Name = "PlatformAdmin", Description = "平台管理者", IsSystem = true })).Succeeded);
            var users = scope.ServiceProvider.GetRequiredService<UserManager<PlatformUser>>();
            var user = new PlatformUser { UserName = "staff01", DisplayName = "王小明", AccountExpireTime = DateTime.Now.AddDays(30) };
            Assert.True((await users.CreateAsync(user)).Succeeded);
            // AddToRoleAsync finds the role by name, so the role must be saved first, as done
            // above.
            Assert.True((await users.AddToRoleAsync(user, "PlatformAdmin")).Succeeded);
        }

        using var fresh = provider.CreateScope();
        var manager = fresh.ServiceProvider.GetRequiredService<UserManager<PlatformUser>>();
        // Lookups go through the manager's normalizer, which by default upper-cases names, so a
        // name stored in lower case is found with upper-case input.
        var found = await manager.FindByNameAsync("STAFF01");
        Assert.NotNull(found);
        Assert.Equal("王小明", found.DisplayName);
        Assert.Equal(["PlatformAdmin"], await manager.GetRolesAsync(found));
        // The account expires thirty days from now, so CanSignIn passes.
        Assert.True(found.CanSignIn(DateTime.Now));
        var role = await fresh.ServiceProvider.GetRequiredService<RoleManager<PlatformRole>>().FindByNameAsync("PlatformAdmin");
        Assert.True(role is { Description: "平台管理者", IsSystem: true });
    }

    [Fact]
    public async Task UserAccount_IsFoundByEmailInAnyCase_AndItsEmailIsUnique()
    {
        using var connection = SqlServerStandIn.Open();
        using var provider = StandInServices.Build(connection);
        using (var scope = provider.CreateScope())
        {
            var users = scope.ServiceProvider.GetRequiredService<UserManager<UserAccount>>();
            Assert.True((await users.CreateAsync(new UserAccount { UserName = "alice", Email = "Alice@Example.com", DisplayName = "Alice" })).Succeeded);
        }

        using var fresh = provider.CreateScope();
        var manager = fresh.ServiceProvider.GetRequiredService<UserManager<UserAccount>>();
        Assert.Equal("Alice", (await manager.FindByEmailAsync("ALICE@example.COM"))?.DisplayName);
        // Default Identity options do not require a unique email, so CreateAsync passes
        // validation. Only the unique index on NormalizedEmail refuses the duplicate, which
        // surfaces as a DbUpdateException instead of a failed result.
        await Assert.ThrowsAsync<DbUpdateException>(
            () => manager.CreateAsync(new UserAccount { UserName = "alice2", Email = "alice@EXAMPLE.com" }));
    }
}
