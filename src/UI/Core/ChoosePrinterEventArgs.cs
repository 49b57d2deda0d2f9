using System.Drawing.Printing;

namespace GallaTor.UI.Core;

/// <summary>
/// Carries the document whose printer the user chooses.
/// </summary>
/// <param name="document">The document.</param>
public class ChoosePrinterEventArgs(PrintDocument document) : EventArgs
{
    /// <summary>
    /// The document.
    /// </summary>
    public PrintDocument Document { get; } = document;
}
