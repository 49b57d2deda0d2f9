namespace GallaTor.UI.Core;

/// <summary>
/// User interface GDI+ events.
/// </summary>
public interface IGdiUserInterfaceEvents : IUserInterfaceEvents
{
    /// <summary>
    /// Request UI to display a print preview.
    /// </summary>
    event EventHandler<GdiPrintPreviewEventArgs> UIGdiPrintPreviewUI;
}
