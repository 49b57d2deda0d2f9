using System.Drawing.Printing;

namespace GallaTor.UI.Core;

/// <summary>
/// Carries the document to preview.
/// </summary>
/// <param name="document">The document.</param>
public class GdiPrintPreviewEventArgs(PrintDocument document) : EventArgs
{
    /// <summary>
    /// The document.
    /// </summary>
    public PrintDocument Document { get; } = document;
}
