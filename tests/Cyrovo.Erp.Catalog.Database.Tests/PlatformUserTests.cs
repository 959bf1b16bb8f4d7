/*
 * Checks CanSignIn at one fixed instant: a user with default values may sign in, an expiry equal
 * to now is refused, one a second later is allowed, and an inactive user is refused whatever the
 * expiry.
 */
using Cyrovo.Erp.Catalog.Database.ApplicationDB;

namespace Cyrovo.Erp.Catalog.Database.Tests;

public class PlatformUserTests
{
    [Fact]
    public void CanSignIn_NeedsAnActiveAccountWithAnExpiryStrictlyLaterThanNow()
    {
        var now = new DateTime(2026, 12, 13, 9, 0, 0);
        Assert.True(new PlatformUser().CanSignIn(now));
        Assert.False(new PlatformUser { AccountExpireTime = now }.CanSignIn(now));
        Assert.True(new PlatformUser { AccountExpireTime = now.AddSeconds(1) }.CanSignIn(now));
        Assert.False(new PlatformUser { IsActive = false, AccountExpireTime = now.AddDays(1) }.CanSignIn(now));
    }
}
