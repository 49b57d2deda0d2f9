namespace GallaTor.Common;

/// <summary>
/// Registry default value type.
/// </summary>
public enum RegGetDefaultType
{
    /// <summary>Unknown.</summary>
    Unknown = 0,
    /// <summary>String.</summary>
    SZ = 1,
    /// <summary>Date as string.</summary>
    DateSZ = 2,
    /// <summary>Number as string.</summary>
    NumSZ = 3,
    /// <summary>Number.</summary>
    Num = 4,
}
