/*
 * Checks that the font installation prompt title is read from the embedded resource.
 */
using GallaTor.Common;

namespace GallaTor.Tests;

public class ResourceTests
{
    [Fact]
    public void FontPromptStringsComeFromTheEmbeddedResource()
    {
        Assert.Equal("Installation des polices", CB_Common.WindowsFont_InstallFont_Titel);
    }
}
