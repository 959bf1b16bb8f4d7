// Stands in for SQL Server, which does not run on these machines: an in-memory SQLite database with
// the two SQL Server functions that the model's column defaults call, getdate() and
// newsequentialid(), so that the database fills times and Guid keys as SQL Server does.
using Microsoft.Data.Sqlite;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Storage;

namespace Cyrovo.Erp.Catalog.Database.Stubs;

public static class SqlServerStandIn
{
    // The database lives as long as this connection stays open.
    public static SqliteConnection Open()
    {
        var connection = new SqliteConnection("Data Source=:memory:");
        connection.Open();
        connection.CreateFunction("getdate", () => DateTime.Now, isDeterministic: false);
        // Uppercase text is the form in which EF's SQLite provider stores a Guid.
        connection.CreateFunction("newsequentialid", () => Guid.CreateVersion7().ToString().ToUpperInvariant(), isDeterministic: false);
        return connection;
    }

    // Called once per context, since the contexts share one database.
    public static void CreateTables(DbContext context) => context.GetService<IRelationalDatabaseCreator>().CreateTables();
}
