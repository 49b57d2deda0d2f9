/*
 * Runs the ODBC worker against a SQLite data file in a temporary folder that Dispose deletes. One
 * test stores rows with positional parameters and reads them back through each read method. The
 * other checks that failures come back in QueryResult and that a failing transactional statement
 * leaves no rows.
 */
using System.Data;
using System.Data.Common;
using System.Data.Odbc;
using GallaTor.Data.Common;

namespace GallaTor.Tests;

public sealed class OdbcWorkerTests : IDisposable
{
    /// <summary>
    /// xUnit creates a new instance for each test, so each test gets its own folder and database.
    /// </summary>
    private readonly string _folder = Directory.CreateTempSubdirectory("gallator").FullName;
    private readonly SqliteOdbcWorker _worker;

    public OdbcWorkerTests() => _worker = new SqliteOdbcWorker("Driver=SQLite3;Database=" + Path.Combine(_folder, "test.db"));

    public void Dispose() => Directory.Delete(_folder, true);

    /// <summary>
    /// The scalar comes back as an object, so it is converted before it is compared with the
    /// expected count.
    /// </summary>
    private long Count() => Convert.ToInt64(_worker.ExecuteScalar(CommandType.Text, "SELECT COUNT(*) FROM item"));

    [Fact]
    public void RowsStoredWithParametersAreReadBack()
    {
        var messages = new List<string?>();
        // The handler collects the messages the worker raises while it runs the command.
        EventHandler<DataProcessingEventArgs> handler = (sender, e) =>
        {
            Assert.Same(_worker, sender);
            messages.Add(e.Message);
        };
        const string insert = "INSERT INTO item (id, name) VALUES (?, ?)";

        // The table is created outside a transaction.
        Assert.True(_worker.ExecuteNonQueryNotTransactionnal(CommandType.Text, "CREATE TABLE item (id INTEGER, name TEXT)").Success);
        foreach ((int id, string name) in new[] { (1, "bolt"), (2, "nut"), (3, "screw") })
        {
            // ODBC binds parameters to the ? marks by position, so the order of these arguments
            // matters and their names do not.
            QueryResult inserted = _worker.ExecuteNonQuery(handler, CommandType.Text, insert, new OdbcParameter("id", id), new OdbcParameter("name", name));
            Assert.True(inserted.Success);
            Assert.Equal(1, inserted.RowCount);
        }

        // The worker reports the command text and then the affected row count for each execution.
        Assert.Equal([insert, "1", insert, "1", insert, "1"], messages);
        Assert.Equal(3, Count());
        Assert.Equal("nut", _worker.GetDataRow(CommandType.Text, "SELECT name FROM item WHERE id = ?", new OdbcParameter("id", 2))["name"]);
        // GetDataRow returns null when no row matches.
        Assert.Null(_worker.GetDataRow(CommandType.Text, "SELECT name FROM item WHERE id = 9"));
        Assert.Equal(3, _worker.GetDataTable(CommandType.Text, "SELECT * FROM item").Rows.Count);
        Assert.Equal(3, _worker.GetDataSet(CommandType.Text, "SELECT * FROM item", 5).Tables[0].Rows.Count);

        var read = new List<string>();
        // The callback returns true to stop reading. It returns true after the second row, so the
        // third row is never read and RowCount is 2.
        QueryResult reader = _worker.ExecuteReader(CommandType.Text, "SELECT name FROM item ORDER BY id", row =>
        {
            read.Add(row.GetString(0));
            return read.Count == 2;
        });
        Assert.True(reader.Success);
        Assert.Equal(2, reader.RowCount);
        Assert.Equal(["bolt", "nut"], read);
    }

    [Fact]
    public void FailuresAreReportedAndTransactionsRolledBack()
    {
        // ExecuteNonQuery reports a failure through Success and Exception instead of throwing,
        // while GetDataTable throws.
        QueryResult missing = _worker.ExecuteNonQuery(CommandType.Text, "INSERT INTO nowhere VALUES (1)");
        Assert.False(missing.Success);
        Assert.IsAssignableFrom<DbException>(missing.Exception);
        Assert.ThrowsAny<DbException>(() => _worker.GetDataTable(CommandType.Text, "SELECT * FROM nowhere"));

        // RAISE(FAIL) keeps the rows its statement wrote before the third one, unless the
        // transaction around it is rolled back.
        _worker.ExecuteNonQueryNotTransactionnal(CommandType.Text, "CREATE TABLE item (id INTEGER)");
        // The trigger fails the insert when it reaches id 3.
        _worker.ExecuteNonQueryNotTransactionnal(CommandType.Text, "CREATE TRIGGER no_three BEFORE INSERT ON item WHEN NEW.id = 3 BEGIN SELECT RAISE(FAIL, 'no three'); END");
        const string insert = "INSERT INTO item SELECT 1 UNION ALL SELECT 2 UNION ALL SELECT 3";

        // The transaction is rolled back, so rows 1 and 2 are removed as well.
        QueryResult transactional = _worker.ExecuteNonQuery(CommandType.Text, insert);
        Assert.False(transactional.Success);
        Assert.IsAssignableFrom<DbException>(transactional.Exception);
        Assert.Equal(0, Count());

        // Without the transaction, rows 1 and 2 stay even though the statement fails.
        Assert.False(_worker.ExecuteNonQueryNotTransactionnal(CommandType.Text, insert).Success);
        Assert.Equal(2, Count());
    }
}
