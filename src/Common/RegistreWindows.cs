/*
 * Stores, reads, initializes and deletes named option values in a per-user registry area, and
 * offers static helpers that read values from any hive. Instance methods build a key path from a
 * section name and either the shared COMMON key or the company\application path fixed in the
 * constructor, then call Registry.SetValue or Registry.GetValue, or open the key under
 * CurrentUser. Each short overload targets the "Options" section under the application path. The
 * instance methods turn the registry exceptions they catch into false, null or
 * RegCheckReponse.Erreur instead of rethrowing them. The static helpers open a local base key of
 * the given hive and a read-only subkey, and dispose both before returning; RegistryValueExists
 * and RegistryCheckValue are built on RegistryGetValue.
 */
using System;
using Microsoft.Win32;

namespace GallaTor.Common
{
    /// <summary>
    /// Reads and writes settings under HKEY_CURRENT_USER\Software\GallaTor. The per-application
    /// path is the company name and the application name joined by a backslash. The COMMON key is
    /// shared between applications.
    /// </summary>
    public class RegistreWindows
    {
        /// <summary>
        /// Relative root under HKEY_CURRENT_USER, used only by DeleteSection, which opens keys from
        /// Registry.CurrentUser instead of passing a full path that includes the hive name.
        /// </summary>
        private const string CBLIBREGROOT = "Software\\GallaTor\\";

        /// <summary>
        /// Company and application names joined once, e.g. "Soc" and "App" give "Soc\App", and
        /// placed after Software\GallaTor\ to form this instance's root; it cannot change after
        /// construction.
        /// </summary>
        private readonly string _appRegName;

        public RegistreWindows(string sAppSocieteName, string sAppRegName)
        {
            // Neither argument is checked here, so whatever is passed becomes part of every
            // per-application path this instance builds.
            _appRegName = sAppSocieteName + @"\" + sAppRegName;
        }

        #region Methodes Statiques
        /// <summary>
        /// Compares names ignoring case, as registry names are case-insensitive. A null subKeyName
        /// matches only an empty name.
        /// </summary>
        public static bool CheckExistsSubKey(RegistryHive regHive, string regKeyName, string subKeyName)
        {
            // Stays false unless a child name matches, which includes a key that exists but has no
            // subkeys at all.
            var bResult = false;

            // An empty machine name makes OpenRemoteBaseKey open the local machine's hive, so
            // regHive alone selects LocalMachine, CurrentUser and so on; the using blocks dispose
            // both keys on every return path.
            using (RegistryKey regBase = RegistryKey.OpenRemoteBaseKey(regHive, string.Empty))
            {
                if (regBase == null)
                    return false;

                // OpenSubKey with no writable flag opens read-only and returns null for a path
                // that does not exist, which ends in false.
                using (RegistryKey regKey = regBase.OpenSubKey(regKeyName))
                {
                    if (regKey == null)
                        return false;

                    // Je cherche la bonne section: 
                    foreach (string strNomSection in regKey.GetSubKeyNames())
                    {
                        // GetSubKeyNames lists only direct children, so a nested name such as
                        // "A\B" in subKeyName never matches.
                        if (!string.Equals(strNomSection ?? string.Empty, subKeyName ?? string.Empty, StringComparison.OrdinalIgnoreCase)) continue;
                        bResult = true;
                        break;
                    }
                }
            }
            return bResult;
        }

        /// <summary>
        /// Returns the stored object as the registry types it, such as a boxed int for a DWORD or a
        /// string for SZ, or null when the key or value is missing; no try/catch is used, so access
        /// errors reach the caller.
        /// </summary>
        public static object RegistryGetValue(RegistryHive regHive, string regKeyName, string valueName)
        {
            using (RegistryKey regBase = RegistryKey.OpenRemoteBaseKey(regHive, string.Empty))
            {
                if (regBase == null)
                    return null;

                using (RegistryKey regKey = regBase.OpenSubKey(regKeyName))
                {
                    if (regKey == null)
                        return null;

                    // A missing value name yields null here because no default is passed; a null
                    // or empty valueName reads the key's default value.
                    return regKey.GetValue(valueName);
                }
            }
        }

        /// <summary>
        /// Presence is inferred from a non-null read, so access errors throw rather than giving
        /// false, as in RegistryGetValue.
        /// </summary>
        public static bool RegistryValueExists(RegistryHive regHive, string regKeyName, string valueName)
        {
            var value = RegistryGetValue(regHive, regKeyName, valueName);
            return value != null;
        }

        /// <summary>
        /// Values are compared through their string forms, so a DWORD 1 matches both the int 1 and
        /// the string "1". The read happens before the null test, so registry errors still throw
        /// when expectedValue is null.
        /// </summary>
        public static bool RegistryCheckValue(RegistryHive regHive, string regKeyName, string valueName, object expectedValue)
        {
            var value = RegistryGetValue(regHive, regKeyName, valueName);
            if (expectedValue == null)
            {
                return false;
            }

            // The equality is ordinal, so a stored string "01" does not match the int 1, and a
            // missing value always gives false.
            return value != null && (value.ToString() ?? string.Empty) == (expectedValue.ToString() ?? string.Empty);
        }

        #endregion

        /// <summary>
        /// Enregistre une option de configuration
        /// </summary>
        public bool PutOption(string sCodeOption, string sValeurOption, RegistryValueKind eTypeValeur)
        {
            // Writes to the "Options" section under this application's path, never the COMMON key.
            return PutOption(sCodeOption, sValeurOption, eTypeValeur, "Options", false);
        }

        /// <summary>
        /// Enregistre une option de configuration
        /// </summary>
        public bool PutOption(string sCodeOption, string sValeurOption, RegistryValueKind eTypeValeur, string sSection, bool bUseGeneralKey)
        {
            string sCheminOption;

            if (bUseGeneralKey)
            {
                // Registry.SetValue needs the hive name at the start of the path; GetOption and
                // CheckOption build the same two paths and must stay in step with this one.
                sCheminOption = @"HKEY_CURRENT_USER\Software\GallaTor\COMMON\" + sSection;
            }
            else
            {
                // E.g. _appRegName "Soc\App" with section "Options" gives
                // HKEY_CURRENT_USER\Software\GallaTor\Soc\App\Options.
                sCheminOption = @"HKEY_CURRENT_USER\Software\GallaTor\" + _appRegName + @"\" + sSection;
            }

            // Only the four exception types below map to false; any other, such as an IOException,
            // reaches the caller.
            try
            {
                // SetValue creates any missing keys along the path, so a first write needs no
                // setup. The text is converted to the requested kind, and text that does not fit
                // it, such as "abc" for DWord, raises ArgumentException and gives false.
                Registry.SetValue(sCheminOption, sCodeOption, sValeurOption, eTypeValeur);
                return true;
            }
            catch (System.Security.SecurityException)
            {
                return false;
            }
            catch (ArgumentNullException)
            {
                // ArgumentNullException derives from ArgumentException, so its catch has to come
                // before the general one.
                return false;
            }
            catch (System.UnauthorizedAccessException)
            {
                return false;
            }
            catch (ArgumentException)
            {
                return false;
            }
        }

        /// <summary>
        /// Récupère la valeur d'une option de configuration
        /// </summary>
        public object GetOption(string sCodeOption, RegGetDefaultType eTypeParDefaut)
        {
            // Reads from the "Options" section under this application's path.
            return GetOption(sCodeOption, eTypeParDefaut, "Options", false);
        }

        /// <summary>
        /// Récupère la valeur d'une option de configuration
        /// </summary>
        public object GetOption(string sCodeOption, RegGetDefaultType eTypeParDefaut, string sSection, bool bUseGeneralKey)
        {
            string sCheminOption;

            if (bUseGeneralKey)
            {
                sCheminOption = @"HKEY_CURRENT_USER\Software\GallaTor\COMMON\" + sSection;
            }
            else
            {
                sCheminOption = @"HKEY_CURRENT_USER\Software\GallaTor\" + _appRegName + @"\" + sSection;
            }

            // Every default is a string, even for numeric kinds, so the returned type depends on
            // whether the value exists.
            string sValeurParDefaut;

            // Valeurs par défaut
            switch (eTypeParDefaut)
            {
                // Date
                case RegGetDefaultType.DateSZ:
                    // Callers receive this text, not a DateTime, and must parse it themselves.
                    sValeurParDefaut = "01/01/1900 00:00";
                    break;

                // Nombre---------------------------------------------
                case RegGetDefaultType.NumSZ:
                case RegGetDefaultType.Num:
                    // A missing Num option returns the string "0", while a stored DWORD returns a
                    // boxed int, so callers should convert rather than cast.
                    sValeurParDefaut = "0";
                    break;

                // Texte---------------------------------------------
                case RegGetDefaultType.SZ:
                    sValeurParDefaut = string.Empty;
                    break;
                case RegGetDefaultType.Unknown:
                    // Unknown
                    sValeurParDefaut = string.Empty;

                    break;
                // Enum values not listed above get the empty-string default, the same as SZ and
                // Unknown.
                default:
                    // Unknown
                    sValeurParDefaut = string.Empty;
                    break;
            }

            // GetValue returns the default only when the value name is absent inside an existing
            // key.
            try
            {
                // GetValue returns null when the section key itself is missing, so the default is
                // applied then too.
                return Registry.GetValue(sCheminOption, sCodeOption, sValeurParDefaut) ?? sValeurParDefaut;
            }
            catch (System.IO.IOException)
            {
                // Read errors give null rather than the default, so callers can tell a failed read
                // from a missing value.
                return null;
            }
            catch (ArgumentException)
            {
                return null;
            }
            catch (System.Security.SecurityException)
            {
                return null;
            }
        }

        /// <summary>
        /// Permet de vérifier la validité d'un paramètrage (ATTENTION ! n'accepte pas les valeurs NULL).
        /// </summary>
        public RegCheckReponse CheckOption(string sCodeOption, string sValeurIfMissing, RegistryValueKind eTypeValeurIfMissing)
        {
            // Checks and seeds the "Options" section under this application's path.
            return CheckOption(sCodeOption, sValeurIfMissing, eTypeValeurIfMissing, "Options", false);
        }

        /// <summary>
        /// Permet de vérifier la validité d'un paramétrage (ATTENTION ! n'accepte pas les valeurs NULL).
        /// </summary>
        public RegCheckReponse CheckOption(string sCodeOption, string sValeurIfMissing, RegistryValueKind eTypeValeurIfMissing, string sSection, bool bUseGeneralKey)
        {
            string sCheminOption;

            if (bUseGeneralKey)
            {
                sCheminOption = @"HKEY_CURRENT_USER\Software\GallaTor\COMMON\" + sSection;
            }
            else
            {
                sCheminOption = @"HKEY_CURRENT_USER\Software\GallaTor\" + _appRegName + @"\" + sSection;
            }

            object objRegReponse;

            try
            {
                // On récupère la valeur
                objRegReponse = Registry.GetValue(sCheminOption, sCodeOption, null);
            }
            catch (System.IO.IOException)
            {
                // A failed read is handled like a missing value, so the method then tries to write
                // the initial value.
                objRegReponse = null;
            }
            catch (ArgumentException)
            {
                objRegReponse = null;
            }
            catch (System.Security.SecurityException)
            {
                objRegReponse = null;
            }

            // Si la valeur n'existe pas on l'initialise
            if (objRegReponse == null)
            {
                try
                {
                    // On ajoute la valeur initiale
                    Registry.SetValue(sCheminOption, sCodeOption, sValeurIfMissing, eTypeValeurIfMissing);
                    return RegCheckReponse.Added;
                }
                catch (System.Security.SecurityException)
                {
                    return RegCheckReponse.Erreur;
                }
                catch (ArgumentNullException)
                {
                    return RegCheckReponse.Erreur;
                }
                catch (System.UnauthorizedAccessException)
                {
                    return RegCheckReponse.Erreur;
                }
                catch (ArgumentException)
                {
                    return RegCheckReponse.Erreur;
                }
            }
            else
            {
                // Si la valeur existe déjà, on renvoie Ok
                return RegCheckReponse.Ok;
            }
        }

        /// <summary>
        /// Supprime une section Options dans la base de registre exemple (strSection : "Options/SsSection1/SsSection2")
        /// </summary>
        public bool DeleteSection(string sSection)
        {
            return DeleteSection(sSection, false);
        }

        /// <summary>
        /// Supprime une section Options dans la base de registre exemple (strSection : "Options/SsSection1/SsSection2")
        /// </summary>
        public bool DeleteSection(string sSection, bool bUseGeneralKey)
        {
            string sCheminOption;
            // Declared outside the try so that the finally block can close it.
            RegistryKey rkKey = null;

            if (bUseGeneralKey)
            {
                // Relative path without the hive prefix, because it is opened from
                // Registry.CurrentUser below.
                sCheminOption = @"Software\GallaTor\COMMON";
            }
            else
            {
                sCheminOption = CBLIBREGROOT + _appRegName;
            }

            try
            {
                // The parent is opened writable, which DeleteSubKeyTree needs.
                rkKey = Registry.CurrentUser.OpenSubKey(sCheminOption, true);

                if (rkKey == null)
                    return false;

                // This overload throws ArgumentException when the section does not exist, so
                // deleting an absent section returns false; other exception types, such as
                // UnauthorizedAccessException, reach the caller.
                rkKey.DeleteSubKeyTree(sSection);
            }
            catch (System.Security.SecurityException)
            {
                return false;
            }
            catch (ArgumentNullException)
            {
                return false;
            }
            catch (ObjectDisposedException)
            {
                return false;
            }
            catch (ArgumentException)
            {
                return false;
            }
            finally
            {
                // Runs on every path, including the early returns inside the try.
                rkKey?.Close();
            }

            // Reached only when the deletion completed without an exception.
            return true;
        }
    }
}
