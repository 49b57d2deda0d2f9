namespace GallaTor.UI.Core;

/// <summary>
/// User interface events.
/// </summary>
/// <remarks>
/// A lower layer raises these events to ask the main UI container for something.
/// </remarks>
public interface IUserInterfaceEvents
{
    /// <summary>
    /// Request UI to show the hourglass cursor.
    /// </summary>
    event EventHandler UICursorSetHourglass;

    /// <summary>
    /// Request UI to show the default cursor.
    /// </summary>
    event EventHandler UICursorSetDefaut;

    /// <summary>
    /// Request UI to count its elements.
    /// </summary>
    event EventHandler UICompteElements;

    /// <summary>
    /// Request UI to reset all status information.
    /// </summary>
    event EventHandler UIResetAllStatusInfo;

    /// <summary>
    /// Request UI to show a status text.
    /// </summary>
    event EventHandler<StatusSetInfoEventArgs> UIStatusSetInfo;

    /// <summary>
    /// Request UI to clear the status text.
    /// </summary>
    event EventHandler UIStatusClearInfo;

    /// <summary>
    /// Request UI to initialize the progress bar.
    /// </summary>
    event EventHandler<ProgressBarInitializeEventArgs> UIProgressBarInitialize;

    /// <summary>
    /// Request UI to set the progress bar's value.
    /// </summary>
    event EventHandler<ProgressBarSetValueEventArgs> UIProgressBarSetValue;

    /// <summary>
    /// Request UI to return the progress bar to idle.
    /// </summary>
    event EventHandler UIProgressBarReset;

    /// <summary>
    /// Request UI to display <see cref="System.Drawing.Printing.PrintDocument"/> choices.
    /// </summary>
    event EventHandler<ChoosePrinterEventArgs> UIChoosePrinterUI;

    /// <summary>
    /// Request UI to display <see cref="System.Drawing.Printing.PrintDocument"/> choices.
    /// </summary>
    event EventHandler<ChooseOptionsEventArgs> UIChooseOptionsUI;
}
