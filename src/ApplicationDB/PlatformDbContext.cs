/*
 * Maps platform staff accounts and their roles onto the standard AspNet* Identity tables of the
 * Catalog database, adding a length limit and datetime column types for the custom fields.
 */
using Microsoft.AspNetCore.Identity.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore;

namespace Cyrovo.Erp.Catalog.Database.ApplicationDB;

// 平台管理帳號用的 Identity DbContext：對映至 Catalog DB 的 AspNet* 資料表。
public class PlatformDbContext(DbContextOptions<PlatformDbContext> options) : IdentityDbContext<PlatformUser, PlatformRole, Guid>(options)
{
    protected override void OnModelCreating(ModelBuilder builder)
    {
        // Called first so the full Identity user and role model exists before these overrides
        // adjust it.
        base.OnModelCreating(builder);
        builder.Entity<PlatformUser>(e =>
        {
            e.ToTable("AspNetUsers");
            e.Property(x => x.DisplayName).HasMaxLength(100);
            e.Property(x => x.PasswordChangedTime).HasColumnType("datetime");
            e.Property(x => x.LastLoginTime).HasColumnType("datetime");
            e.Property(x => x.AccountExpireTime).HasColumnType("datetime");
        });
        builder.Entity<PlatformRole>(e =>
        {
            e.ToTable("AspNetRoles");
            e.Property(x => x.Description).HasMaxLength(200);
        });
    }
}
