namespace GallaTor.Data.Common;

/// <summary>
/// Résultat de l'exécution d'une commande.
/// </summary>
/// <param name="success">Vrai si la commande a réussi</param>
/// <param name="rowCount">Nombre de lignes</param>
/// <param name="exception">Erreur en cas d'échec</param>
public class QueryResult(bool success, int rowCount, Exception? exception)
{
    /// <summary>
    /// Vrai si la commande a réussi.
    /// </summary>
    public bool Success { get; } = success;

    /// <summary>
    /// Nombre de lignes affectées, ou lues par ExecuteReader.
    /// </summary>
    public int RowCount { get; } = rowCount;

    /// <summary>
    /// Erreur en cas d'échec.
    /// </summary>
    public Exception? Exception { get; } = exception;
}
