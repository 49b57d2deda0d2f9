using System.Data;
using System.Data.Odbc;
using OdbcExample;

string dataFile = Path.Combine(Path.GetTempPath(), "gallator-example.db");
// File.Delete does not throw when the file is absent, so each run starts from an empty database
// and CREATE TABLE cannot collide.
File.Delete(dataFile);
var worker = new StockWorker(dataFile);

worker.ExecuteNonQuery(CommandType.Text, "CREATE TABLE item (id INTEGER, name TEXT, quantity INTEGER)");
foreach ((int id, string name, int quantity) in new[] { (1, "bolt", 120), (2, "nut", 300), (3, "screw", 75) })
{
    // ODBC binds each ? by position in the order parameters are added, not by their names.
    worker.ExecuteNonQuery(CommandType.Text, "INSERT INTO item VALUES (?, ?, ?)",
        new OdbcParameter("id", id), new OdbcParameter("name", name), new OdbcParameter("quantity", quantity));
}

Console.WriteLine("Read with ExecuteReader:");
worker.ExecuteReader(CommandType.Text, "SELECT id, name, quantity FROM item ORDER BY id", row =>
{
    Console.WriteLine($"  {row.GetInt32(0)} {row.GetString(1)} {row.GetInt32(2)}");
    // Returning false keeps reading; returning true stops after this row.
    return false;
});

Console.WriteLine("Read with GetDataTable:");
foreach (DataRow row in worker.GetDataTable(CommandType.Text, "SELECT name, quantity FROM item ORDER BY name").Rows)
{
    Console.WriteLine($"  {row["name"]}: {row["quantity"]}");
}
