namespace GallaTor.Data.Common;

/// <summary>
/// Information transmise pendant l'exécution d'une commande.
/// </summary>
/// <param name="message">Message transmis</param>
public class DataProcessingEventArgs(string? message) : EventArgs
{
    /// <summary>
    /// Message transmis : le texte de la commande au début, le nombre de lignes à la fin.
    /// </summary>
    public string? Message { get; } = message;
}
