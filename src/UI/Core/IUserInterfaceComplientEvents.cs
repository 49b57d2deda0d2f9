namespace GallaTor.UI.Core;

/// <summary>
/// User interface complient events.
/// </summary>
/// <remarks>
/// The following events have to be implemented by the main UI container in order to respond to UI requests.
/// </remarks>
public interface IUserInterfaceComplientEvents
{
    /// <summary>
    /// The main UI container raises nothing here; it subscribes so that lower layers can ask it to
    /// change the cursor, status text or progress bar.
    /// </summary>
    event EventHandler ParentRequireCursorSetHourglass;
    event EventHandler ParentRequireCursorSetDefaut;
    event EventHandler ParentRequireCompteElements;
    event EventHandler ParentRequireResetAllStatusInfo;
    /// <summary>
    /// The event args carry the status text; ParentRequireStatusClearInfo undoes it.
    /// </summary>
    event EventHandler<StatusSetInfoEventArgs> ParentRequireStatusSetInfo;
    event EventHandler ParentRequireStatusClearInfo;
    /// <summary>
    /// Initialize is expected before SetValue calls, and Reset returns the bar to idle.
    /// </summary>
    event EventHandler<ProgressBarInitializeEventArgs> ParentRequireProgressBarInitialize;
    event EventHandler<ProgressBarSetValueEventArgs> ParentRequireProgressBarSetValue;
    event EventHandler ParentRequireProgressBarReset;
    /// <summary>
    /// Request UI to display <see cref="System.Drawing.Printing.PrintDocument"/> choices.
    /// </summary>
    event EventHandler<ChoosePrinterEventArgs> ParentRequireChoosePrinterUI;
    /// <summary>
    /// Request UI to display <see cref="System.Drawing.Printing.PrintDocument"/> choices.
    /// </summary>
    event EventHandler<ChooseOptionsEventArgs> ParentRequireChooseOptionsUI;
    /// <summary>
    /// Request UI to display a print preview.
    /// </summary>
    event EventHandler<GdiPrintPreviewEventArgs> ParentRequireGdiPrintPreviewUI;
}
