namespace GallaTor.Common;

/// <summary>
/// Registry check response.
/// </summary>
public enum RegCheckReponse
{
    /// <summary>Unknown.</summary>
    Unknown = 0,
    /// <summary>Ok.</summary>
    Ok = 1,
    /// <summary>Added.</summary>
    Added = 2,
    /// <summary>Error.</summary>
    Erreur = 3,
}
