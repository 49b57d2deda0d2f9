using GallaTor.Data.Common;

namespace OdbcExample;

/// <summary>
/// An ODBC worker over a SQLite3 data file.
/// </summary>
public class StockWorker(string dataFile) : OdbcWorker("Driver=SQLite3;Database=" + dataFile, "stock", "main");
