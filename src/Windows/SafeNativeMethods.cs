using System.Runtime.InteropServices;

namespace GallaTor.Windows;

/// <summary>
/// Windows API calls.
/// </summary>
internal static class SafeNativeMethods
{
    /// <summary>
    /// Reads a capability of a device context.
    /// </summary>
    [DllImport("gdi32.dll")]
    internal static extern int GetDeviceCaps(IntPtr hdc, Win32.DeviceCap nIndex);

    /// <summary>
    /// Shows a message box and returns the button that closed it.
    /// </summary>
    [DllImport("user32.dll", CharSet = CharSet.Unicode)]
    internal static extern int MessageBox(IntPtr hWnd, string lpText, string lpCaption, uint uType);
}
