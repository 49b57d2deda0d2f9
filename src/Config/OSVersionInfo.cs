using GallaTor.Common;
using Microsoft.Win32;

namespace GallaTor.Config;

/// <summary>
/// Operating system version details, read from the registry and the environment.
/// </summary>
public static class OSVersionInfo
{
    private const string CURRENTVERSIONKEY = @"SOFTWARE\Microsoft\Windows NT\CurrentVersion";

    /// <summary>
    /// The product name, such as "Windows 10 Pro".
    /// </summary>
    public static string Name => RegistreWindows.RegistryGetValue(RegistryHive.LocalMachine, CURRENTVERSIONKEY, "ProductName")?.ToString() ?? string.Empty;

    /// <summary>
    /// The edition identifier, such as "Professional".
    /// </summary>
    public static string Edition => RegistreWindows.RegistryGetValue(RegistryHive.LocalMachine, CURRENTVERSIONKEY, "EditionID")?.ToString() ?? string.Empty;

    /// <summary>
    /// The service pack, empty when none is installed.
    /// </summary>
    public static string ServicePack => Environment.OSVersion.ServicePack;

    /// <summary>
    /// The version number of the operating system.
    /// </summary>
    public static string VersionString => Environment.OSVersion.Version.ToString();

    /// <summary>
    /// Whether the operating system is 32-bit or 64-bit.
    /// </summary>
    public static SoftwareArchitecture OSBits => Environment.Is64BitOperatingSystem ? SoftwareArchitecture.Bit64 : SoftwareArchitecture.Bit32;
}
