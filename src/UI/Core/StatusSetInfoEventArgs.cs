namespace GallaTor.UI.Core;

/// <summary>
/// Carries the status text to show.
/// </summary>
/// <param name="info">The status text.</param>
public class StatusSetInfoEventArgs(string info) : EventArgs
{
    /// <summary>
    /// The status text.
    /// </summary>
    public string Info { get; } = info;
}
