using System.Data.Common;

namespace GallaTor.Data.Common;

/// <summary>
/// Arguments de la demande d'un DataAdapter.
/// </summary>
public class DBDataAdapterInitializationEventArgs : EventArgs
{
    /// <summary>
    /// DataAdapter créé par le worker.
    /// </summary>
    public DbDataAdapter? DataAdapter { get; set; }
}
