namespace GallaTor.Config;

/// <summary>
/// .NET Framework status.
/// </summary>
public enum NetFxStatus
{
    /// <summary>Not installed.</summary>
    NotInstalled = 0,
    /// <summary>Installed.</summary>
    Installed = 1,
    /// <summary>Compatible.</summary>
    Compatible = 2,
}
