using System.Data.Common;

namespace GallaTor.Data.Common;

/// <summary>
/// Arguments de la demande d'une connexion pour une chaîne de connexion.
/// </summary>
/// <param name="connectionString">Chaîne de connexion à utiliser</param>
public class DBConnectionInitializationEventArgs(string connectionString) : EventArgs
{
    /// <summary>
    /// Chaîne de connexion à utiliser.
    /// </summary>
    public string ConnectionString { get; } = connectionString;

    /// <summary>
    /// Connexion créée par le worker.
    /// </summary>
    public DbConnection? Connection { get; set; }
}
