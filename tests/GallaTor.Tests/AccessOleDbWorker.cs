using GallaTor.Data.Common;

namespace GallaTor.Tests;

/// <summary>
/// An OLE DB worker; only its connection string is used here.
/// </summary>
public class AccessOleDbWorker(string sChaineConnexion) : OleDBWorker(sChaineConnexion, "test", "dbo");
