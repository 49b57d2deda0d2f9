namespace GallaTor.Data.Common;

/// <summary>
/// Type de base de données d'un worker.
/// </summary>
public enum DatabaseType
{
    /// <summary>Connexion ODBC.</summary>
    ODBC,
    /// <summary>Connexion OLE DB.</summary>
    OLEDB,
}
