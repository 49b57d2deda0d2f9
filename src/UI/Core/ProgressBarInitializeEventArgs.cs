namespace GallaTor.UI.Core;

/// <summary>
/// Carries the maximum of the progress bar.
/// </summary>
/// <param name="maximum">The maximum value.</param>
public class ProgressBarInitializeEventArgs(int maximum) : EventArgs
{
    /// <summary>
    /// The maximum value.
    /// </summary>
    public int Maximum { get; } = maximum;
}
