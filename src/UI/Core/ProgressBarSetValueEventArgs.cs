namespace GallaTor.UI.Core;

/// <summary>
/// Carries the value of the progress bar.
/// </summary>
/// <param name="value">The current value.</param>
public class ProgressBarSetValueEventArgs(int value) : EventArgs
{
    /// <summary>
    /// The current value.
    /// </summary>
    public int Value { get; } = value;
}
