namespace GallaTor.Config;

/// <summary>
/// Software architecture.
/// </summary>
public enum SoftwareArchitecture
{
    /// <summary>Unknown.</summary>
    Unknown = 0,
    /// <summary>32-bit.</summary>
    Bit32 = 1,
    /// <summary>64-bit.</summary>
    Bit64 = 2,
}
