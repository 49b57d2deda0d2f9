namespace GallaTor.Windows;

/// <summary>
/// Win32 constants.
/// </summary>
internal static class Win32
{
    /// <summary>
    /// GetDeviceCaps indexes.
    /// </summary>
    internal enum DeviceCap
    {
        /// <summary>Width of the screen in pixels, as scaled.</summary>
        HORZRES = 8,
        /// <summary>Height of the screen in pixels, as scaled.</summary>
        VERTRES = 10,
        /// <summary>Real height of the desktop in pixels.</summary>
        DESKTOPVERTRES = 117,
        /// <summary>Real width of the desktop in pixels.</summary>
        DESKTOPHORZRES = 118,
    }
}
