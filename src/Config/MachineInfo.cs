using System.Text;
using GallaTor.Extensions;

namespace GallaTor.Config;

/// <summary>
/// Machine details common to every platform; derived classes add their own lines to the report.
/// </summary>
public abstract class MachineInfo
{
    /// <summary>
    /// The machine's NetBIOS name.
    /// </summary>
    public string MachineName { get; } = Environment.MachineName;

    /// <summary>
    /// The whole report, one "Name : value" line a property.
    /// </summary>
    public string AllPropertiesMessage => BuildAllPropertiesMessage();

    /// <summary>
    /// Builds this class's lines of the report, followed by a blank line.
    /// </summary>
    protected virtual string BuildAllPropertiesMessage()
    {
        var sbMessage = new StringBuilder();
        sbMessage.AppendLine("MachineName : {0}".ToFormatInvariant(MachineName));
        sbMessage.AppendLine();
        return sbMessage.ToString();
    }
}
