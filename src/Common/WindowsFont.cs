/*
 * Installs and removes a Windows font by writing a batch script named Font.bat in the current
 * directory and running it elevated, hidden, while waiting for it to finish. The script copies or
 * deletes the font file in the Windows Fonts folder and adds or deletes the matching value under
 * the HKLM fonts key. After the script runs, each method deletes it, re-reads the file system and
 * registry to decide success, and reports the result through PromptUser messages. A lazily built
 * cache of installed family names is shared by CheckFont, GetFont and both methods, which update
 * it after a successful run.
 */
using System.Collections.Specialized;
using System.Diagnostics;
using Microsoft.Win32;
using System.Drawing;
using System.Drawing.Text;
using System.IO.Abstractions;
using System.Runtime.Versioning;
using GallaTor.Extensions;

namespace GallaTor.Common;

/// <summary>
/// Utilities for installing and removing Windows fonts.
/// </summary>
[SupportedOSPlatform("windows6.1.7600")]
[UnsupportedOSPlatform("windows")]
public sealed class WindowsFont
{
    /// <summary>
    /// Key under HKLM mapping a font display name to its file name; the reg commands in the
    /// generated scripts repeat this same path literally.
    /// </summary>
    private const string FONTREGKEY = @"SOFTWARE\Microsoft\Windows NT\CurrentVersion\Fonts";
    /// <summary>
    /// Concrete file system behind the System.IO.Abstractions types used for the script and font
    /// file checks.
    /// </summary>
    private static readonly FileSystem s_FileSystem = new FileSystem();
    /// <summary>
    /// Null until InstalledFonts is first read; once filled it is only changed by InstallFont and
    /// RemoveFont, so fonts added elsewhere later are not seen.
    /// </summary>
    private static StringCollection? s_InstalledFonts;

    /// <summary>
    /// Gets a list of installed fonts.
    /// </summary>
    public static StringCollection InstalledFonts
    {
        get
        {
            // Enumerates the system font families once; later reads return the same collection.
            if (s_InstalledFonts is null)
            {
                s_InstalledFonts = [];
                using (InstalledFontCollection installedFontCollection = new())
                {
                    foreach (FontFamily fontFamily in installedFontCollection.Families)
                    {
                        s_InstalledFonts.Add(fontFamily.Name);
                    }
                }
            }

            return s_InstalledFonts;
        }
    }

    /// <summary>
    /// Check if a font is installed.
    /// </summary>
    /// <param name="fontFamilyName">Font family name.</param>
    /// <returns><c>true</c> if installed otherwise; <c>false</c>.</returns>
    public static bool CheckFont(string fontFamilyName)
    {
        // Plain string equality, so the match is exact and case-sensitive; a null name is compared
        // as an empty string.
        IEnumerable<string> found = InstalledFonts.Cast<string>().Where(fo => fo == (fontFamilyName ?? string.Empty));

        return found.Any();
    }

    /// <summary>
    /// Installs a font.
    /// </summary>
    /// <param name="fontFamilyName">Font family name.</param>
    /// <param name="fontDisplayName">Font display name.</param>
    /// <param name="fontFileName">Font file name.</param>
    public static void InstallFont(string fontFamilyName, string fontDisplayName, string fontFileName)
    {
        ArgumentNullException.ThrowIfNull(fontFamilyName);
        ArgumentNullException.ThrowIfNull(fontDisplayName);
        ArgumentNullException.ThrowIfNull(fontFileName);

        // Check if it's already installed
        if (CheckFont(fontFamilyName))
        {
            // Already installed: returns without prompting, writing a script or checking the file.
            return;
        }

        IFileInfo fo = s_FileSystem.FileInfo.New(fontFileName);
        if (!fo.Exists)
        {
            // File not present
            _ = UI.Core.PromptUser.MessageCritical(CB_Common.WindowsFont_InstallFont_FileNotFound_Titel, CB_Common.WindowsFont_InstallFont_FileNotFound_Message, fontFileName);
            return;
        }

        // Both values are written inside double quotes in the script; a quote would end the
        // argument early, % would trigger batch variable expansion and a line break would start
        // another command.
        if (!IsSafeBatchArgument(fo.FullName) || !IsSafeBatchArgument(fontDisplayName))
        {
            _ = UI.Core.PromptUser.MessageCritical(CB_Common.WindowsFont_InstallFont_Failed_Titel, CB_Common.WindowsFont_InstallFont_Failed_Message, fontDisplayName);
            return;
        }

        _ = UI.Core.PromptUser.MessageInformation(CB_Common.WindowsFont_InstallFont_Titel, CB_Common.WindowsFont_InstallFont_Message);

        // Create the file
        IFileInfo bf = s_FileSystem.FileInfo.New("Font.bat");
        // The old script must go because the writer below appends rather than overwrites.
        if (bf.Exists)
        {
            s_FileSystem.File.Delete(bf.FullName);
        }

        // Destination is the Fonts folder joined with the source file's name; it decides whether a
        // copy line is needed and is checked again after the script runs.
        IFileInfo fot = s_FileSystem.FileInfo.New(s_FileSystem.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Fonts), fo.Name));
        using (StreamWriter sw = new(bf.FullName, append: true))
        {
            if (!fot.Exists)
            {
                // %WINDIR% is left for cmd to expand when the script runs.
                sw.WriteLine("copy \"{0}\" \"%WINDIR%\\Fonts\" ".ToFormatInvariant(fo.FullName));
            }

            using (RegistryKey? rk = Registry.LocalMachine.OpenSubKey(FONTREGKEY))
            {
                // An existing value with this display name is deleted and re-added so that it
                // points at the new file name.
                if (rk is not null && rk.GetValue(fontDisplayName) is not null)
                {
                    // Reg Key exists with other name => remove it and add new one
                    sw.WriteLine("reg delete \"HKLM\\SOFTWARE\\Microsoft\\Windows NT\\CurrentVersion\\Fonts\" /v \"{0}\" /f".ToFormatInvariant(fontDisplayName));
                    sw.WriteLine("reg add \"HKLM\\SOFTWARE\\Microsoft\\Windows NT\\CurrentVersion\\Fonts\" /v \"{0}\" /t REG_SZ /d \"{1}\" /f".ToFormatInvariant(fontDisplayName, fo.Name));
                }
                else
                {
                    // Reg Key doesn't exist => add it
                    sw.WriteLine("reg add \"HKLM\\SOFTWARE\\Microsoft\\Windows NT\\CurrentVersion\\Fonts\" /v \"{0}\" /t REG_SZ /d \"{1}\" /f".ToFormatInvariant(fontDisplayName, fo.Name));
                }
            }

            sw.Flush();
        }

        // With shell execute on, the runas verb starts the script with elevation so it can write
        // to the Fonts folder and HKLM.
        ProcessStartInfo psi = new()
        {
            UseShellExecute = true,
            WindowStyle = ProcessWindowStyle.Hidden,
            Verb = "runas",
            FileName = bf.FullName
        };

        using (Process p = new())
        {
            p.StartInfo = psi;
            _ = p.Start();
            // Blocks until the script ends; its exit code is never read, so success is judged only
            // by the checks below.
            p.WaitForExit();
        }

        // Refreshed so that the script written since the check above is seen and deleted.
        bf.Refresh();
        if (bf.Exists)
        {
            s_FileSystem.File.Delete(bf.FullName);
        }

        bool success = false;
        // FileInfo caches existence from before the script ran, so it must be refreshed.
        fot.Refresh();
        using (RegistryKey? rk = Registry.LocalMachine.OpenSubKey(FONTREGKEY))
        {
            // Success needs both the file in the Fonts folder and the registry value under the
            // display name.
            if (fot.Exists && rk is not null && rk.GetValue(fontDisplayName) is not null)
            {
                success = true;
            }
        }

        if (success)
        {
            // Caches the requested family name so later CheckFont calls see it without enumerating
            // the fonts again.
            _ = InstalledFonts.Add(fontFamilyName);
            _ = UI.Core.PromptUser.MessageInformation(CB_Common.WindowsFont_InstallFont_Titel, CB_Common.WindowsFont_InstallFont_Success);
        }
        else
        {
            _ = UI.Core.PromptUser.MessageCritical(CB_Common.WindowsFont_InstallFont_Failed_Titel, CB_Common.WindowsFont_InstallFont_Failed_Message, fontDisplayName);
        }
    }

    /// <summary>
    /// Removes a font.
    /// </summary>
    /// <param name="fontFamilyName">Font family name.</param>
    /// <param name="fontDisplayName">Font display name.</param>
    /// <param name="fontFileName">Font file name.</param>
    public static void RemoveFont(string fontFamilyName, string fontDisplayName, string fontFileName)
    {
        ArgumentNullException.ThrowIfNull(fontFamilyName);
        ArgumentNullException.ThrowIfNull(fontDisplayName);
        ArgumentNullException.ThrowIfNull(fontFileName);

        // Check if it's already installed
        if (!CheckFont(fontFamilyName))
        {
            return;
        }

        IFileInfo fo = s_FileSystem.FileInfo.New(fontFileName);

        // Only the file name is checked because the del line is built from the Fonts folder path
        // plus this name, not from the given path.
        if (!IsSafeBatchArgument(fo.Name) || !IsSafeBatchArgument(fontDisplayName))
        {
            _ = UI.Core.PromptUser.MessageCritical(CB_Common.WindowsFont_RemoveFont_FailedTitel, CB_Common.WindowsFont_RemoveFont_Failed_Message, fontDisplayName);
            return;
        }

        _ = UI.Core.PromptUser.MessageInformation(CB_Common.WindowsFont_RemoveFont_Titel, CB_Common.WindowsFont_RemoveFont_Message);

        // Create the file
        IFileInfo bf = s_FileSystem.FileInfo.New("Font.bat");
        if (bf.Exists)
        {
            s_FileSystem.File.Delete(bf.FullName);
        }

        IFileInfo fot = s_FileSystem.FileInfo.New(s_FileSystem.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Fonts), fo.Name));
        using (StreamWriter sw = new(bf.FullName, append: true))
        {
            // Supprimer la fonte
            if (fot.Exists)
            {
                // The delete line is written only when the file is present in the Fonts folder.
                sw.WriteLine("del \"{0}\" ".ToFormatInvariant(fot.FullName));
            }

            using (RegistryKey? rk = Registry.LocalMachine.OpenSubKey(FONTREGKEY))
            {
                if (rk is not null && rk.GetValue(fontDisplayName) is not null)
                {
                    sw.WriteLine("reg delete \"HKLM\\SOFTWARE\\Microsoft\\Windows NT\\CurrentVersion\\Fonts\" /v \"{0}\" /f".ToFormatInvariant(fontDisplayName));
                }
            }

            sw.Flush();
        }

        ProcessStartInfo psi = new()
        {
            UseShellExecute = true,
            WindowStyle = ProcessWindowStyle.Hidden,
            Verb = "runas",
            FileName = bf.FullName
        };

        using (Process p = new())
        {
            p.StartInfo = psi;
            _ = p.Start();
            p.WaitForExit();
        }

        // Refreshed so that the script written since the check above is seen and deleted.
        bf.Refresh();
        if (bf.Exists)
        {
            s_FileSystem.File.Delete(bf.FullName);
        }

        bool success = false;
        using (RegistryKey? rk = Registry.LocalMachine.OpenSubKey(FONTREGKEY))
        {
            fot.Refresh();
            // Success means the file is gone and the value is absent, which also counts as true
            // when the key cannot be opened.
            if (!fot.Exists & (rk is null || rk.GetValue(fontDisplayName) is null))
            {
                success = true;
            }
        }

        if (success)
        {
            // Looks up the cached entry equal to the family name; an empty result leaves the cache
            // unchanged.
            string installedName = GetFont(fontFamilyName);
            if (!string.IsNullOrEmpty(installedName))
            {
                InstalledFonts.Remove(installedName);
            }

            _ = UI.Core.PromptUser.MessageInformation(CB_Common.WindowsFont_RemoveFont_Titel, CB_Common.WindowsFont_RemoveFont_Success);
        }
        else
        {
            _ = UI.Core.PromptUser.MessageCritical(CB_Common.WindowsFont_RemoveFont_FailedTitel, CB_Common.WindowsFont_RemoveFont_Failed_Message, fontDisplayName);
        }
    }

    /// <summary>
    /// Returns the first cached name equal to fontFamilyName, or an empty string when none matches.
    /// </summary>
    private static string GetFont(string fontFamilyName)
    {
        IEnumerable<string> found = InstalledFonts.Cast<string>().Where(fo => fo == (fontFamilyName ?? string.Empty));
        return found.FirstOrDefault() ?? string.Empty;
    }

    /// <summary>
    /// True only when the value contains no double quote, percent sign, carriage return or line
    /// feed.
    /// </summary>
    private static bool IsSafeBatchArgument(string value) =>
        value.IndexOfAny(['"', '%', '\r', '\n']) < 0;
}
