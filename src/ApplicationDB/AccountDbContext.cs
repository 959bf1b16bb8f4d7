/*
 * Maps the tenant login store (users with claims, external logins and tokens, but no roles) onto
 * UserAccount-named tables in the Catalog database, keeping Identity's default column names.
 */
using Microsoft.AspNetCore.Identity;
using Microsoft.AspNetCore.Identity.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore;

namespace Cyrovo.Erp.Catalog.Database.ApplicationDB;

// 使用端登入（租戶帳號）用的 Identity DbContext：對映至 Catalog DB 的 UserAccount 系資料表。
public class AccountDbContext(DbContextOptions<AccountDbContext> options) : IdentityUserContext<UserAccount, Guid>(options)
{
    protected override void OnModelCreating(ModelBuilder builder)
    {
        // Must run first: it builds the Identity model and default indexes that the calls below
        // rename and constrain.
        base.OnModelCreating(builder);
        builder.Entity<UserAccount>(e =>
        {
            e.ToTable("UserAccount");
            // Unique indexes stop two accounts from sharing a normalized user name or a normalized
            // email.
            e.HasIndex(x => x.NormalizedUserName).HasDatabaseName("UserAccountNameIndex").IsUnique();
            e.HasIndex(x => x.NormalizedEmail).HasDatabaseName("UserAccountEmailIndex").IsUnique();
            e.Property(x => x.DisplayName).HasMaxLength(100);
            e.Property(x => x.PasswordChangedTime).HasColumnType("datetime");
            e.Property(x => x.LastLoginTime).HasColumnType("datetime");
            e.Property(x => x.CreateTime).HasColumnType("datetime");
        });
        // Claim/Login/Token 對映至 UserAccountClaim/UserAccountLogin/UserAccountToken；欄位名沿用預設。
        builder.Entity<IdentityUserClaim<Guid>>().ToTable("UserAccountClaim");
        builder.Entity<IdentityUserLogin<Guid>>().ToTable("UserAccountLogin");
        builder.Entity<IdentityUserToken<Guid>>().ToTable("UserAccountToken");
    }
}
