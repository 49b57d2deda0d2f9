using GallaTor.Data.Common;

namespace GallaTor.Tests;

/// <summary>
/// An ODBC worker over a SQLite3 data file, through the SQLite3 ODBC driver.
/// </summary>
public class SqliteOdbcWorker(string sChaineConnexion) : OdbcWorker(sChaineConnexion, "test", "main");
