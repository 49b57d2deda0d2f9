/*
 * Checks that the ODBC and OLE DB workers split a connection string into named parts and rebuild
 * it from them. Each test builds a worker from a string, reads the parsed properties, then passes
 * them to the static BuildConnectionString overloads.
 */
namespace GallaTor.Tests;

public class ConnectionStringTests
{
    [Fact]
    public void OdbcStringIsSplitAndRebuilt()
    {
        // Keys match regardless of case, values are trimmed, and the empty segment is skipped. Uid
        // and User both fill User, so the later "writer" replaces "reader". The braces around the
        // driver name are stripped, and the unknown Timeout pair goes to the complement with its
        // leading semicolon.
        var worker = new SqliteOdbcWorker("dsn=Stock; Uid=reader ;User=writer;;Pwd=secret;Driver={SQLite3};DBQ=stock.db;Timeout=5");

        Assert.Equal("Stock", worker.Dsn);
        Assert.Equal("writer", worker.User);
        Assert.Equal("secret", worker.Password);
        Assert.Equal("SQLite3", worker.Driver);
        Assert.Equal("stock.db", worker.DataFile);
        Assert.Equal(";Timeout=5", worker.ComplementChaineConnexion);
        // The parts are rebuilt in the fixed order Driver, DBQ, User, Pwd, and the complement is
        // appended as it was stored.
        Assert.Equal("Driver={SQLite3};DBQ=stock.db;User=writer;Pwd=secret;Timeout=5",
            SqliteOdbcWorker.BuildConnectionString(worker.Driver!, worker.DataFile!, worker.User!, worker.Password!, worker.ComplementChaineConnexion!));
        // The DSN form writes the user under Uid instead of User.
        Assert.Equal("DSN=Stock;Uid=writer;Pwd=secret", SqliteOdbcWorker.BuildConnectionString(worker.Dsn!, worker.User!, worker.Password!));

        // Assigning a new string resets every part it does not name to empty.
        worker.ChaineConnexion = "DSN=Other";

        Assert.Equal("DSN=Other", worker.ChaineConnexion);
        Assert.Equal("Other", worker.Dsn);
        Assert.Equal(string.Empty, worker.User);
        Assert.Equal(string.Empty, worker.Password);
        Assert.Equal(string.Empty, worker.Driver);
        Assert.Equal(string.Empty, worker.DataFile);
        Assert.Equal(string.Empty, worker.ComplementChaineConnexion);

        // An empty string is rejected with ArgumentNullException, and the previous string stays in
        // place.
        Assert.Throws<ArgumentNullException>(() => worker.ChaineConnexion = string.Empty);
        Assert.Equal("DSN=Other", worker.ChaineConnexion);
    }

    [Fact]
    public void OleDbStringIsSplitAndRebuilt()
    {
        // User and User Id both fill User, and Pwd and Password both fill Password, so the later
        // pair wins each time.
        var worker = new AccessOleDbWorker(@"Provider=Microsoft.ACE.OLEDB.12.0;Data Source=C:\data\stock.accdb;User=first;User Id=second;Pwd=one;Password=two;Persist Security Info=False");

        Assert.Equal("Microsoft.ACE.OLEDB.12.0", worker.Provider);
        Assert.Equal(@"C:\data\stock.accdb", worker.DataSource);
        Assert.Equal("second", worker.User);
        Assert.Equal("two", worker.Password);
        Assert.Equal(";Persist Security Info=False", worker.ComplementChaineConnexion);
        // The rebuilt string puts Provider, Data Source, User, Pwd, then the complement in that
        // order, whatever the input order was.
        Assert.Equal(@"Provider=Microsoft.ACE.OLEDB.12.0;Data Source=C:\data\stock.accdb;User=second;Pwd=two;Persist Security Info=False",
            AccessOleDbWorker.BuildConnectionString(worker.Provider, worker.DataSource, worker.ComplementChaineConnexion, worker.User!, worker.Password!));
    }
}
