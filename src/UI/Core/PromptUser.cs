using GallaTor.Windows;

namespace GallaTor.UI.Core;

/// <summary>
/// Shows Windows message boxes to the user.
/// </summary>
public static class PromptUser
{
    private const uint MB_OK = 0x00000000;
    private const uint MB_ICONERROR = 0x00000010;
    private const uint MB_ICONINFORMATION = 0x00000040;

    /// <summary>
    /// Shows an error box with an OK button, the detail on its own line under the message.
    /// </summary>
    /// <returns>The result of the message box.</returns>
    public static int MessageCritical(string title, string message, string detail) =>
        SafeNativeMethods.MessageBox(IntPtr.Zero, message + Environment.NewLine + detail, title, MB_OK | MB_ICONERROR);

    /// <summary>
    /// Shows an information box with an OK button.
    /// </summary>
    /// <returns>The result of the message box.</returns>
    public static int MessageInformation(string title, string message) =>
        SafeNativeMethods.MessageBox(IntPtr.Zero, message, title, MB_OK | MB_ICONINFORMATION);
}
