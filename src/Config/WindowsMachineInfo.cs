/*
 * Takes a one-time snapshot of the Windows machine: OS details, CPU name, total RAM, screen size
 * and scaling, and a status for each .NET Framework version. The constructor gathers everything
 * through OSVersionInfo, WMI queries, MonitorInfo and HKEY_LOCAL_MACHINE reads made with
 * RegistreWindows' static helpers. Setters are private and are called only during construction, so
 * the values never refresh. DetectNetFx must run before DetectNetFx45 because the second method
 * upgrades the 4.0 statuses that the first one set. BuildAllPropertiesMessage extends the base
 * report with one "Name : value" line per property.
 */
using System;
using System.Globalization;
using System.Management;
using System.Text;
using GallaTor.Extensions;

namespace GallaTor.Config
{
    public class WindowsMachineInfo : MachineInfo
    {
        #region Constructor

        public WindowsMachineInfo()
        {
            // The OS fields are copied directly from OSVersionInfo without being changed.
            OSName = OSVersionInfo.Name;
            OSEdition = OSVersionInfo.Edition;
            OSServicePack = OSVersionInfo.ServicePack;
            OSVersion = OSVersionInfo.VersionString;
            OSArchitecture = OSVersionInfo.OSBits;

            // The query returns one object per processor. Because each loop pass overwrites
            // CpuName, the last processor's name wins on multi-socket machines, and an empty
            // result leaves CpuName null.
            using var searcher = new ManagementObjectSearcher("select Name from Win32_Processor");

            foreach (ManagementObject queryObj in searcher.Get())
            {
                // The null-conditional also covers a null result object, and both cases store
                // "Unknown".
                if (queryObj?["Name"] is null)
                {
                    CpuName = "Unknown";
                }
                else
                {
                    CpuName = queryObj["Name"].ToString();
                }
            }

            using var capacitySearcher = new ManagementObjectSearcher(
                "select Capacity from Win32_PhysicalMemory");
            // The sum runs over every memory module in bytes; e.g. two modules of 8589934592 give
            // 17179869184.
            ulong totalRamBytes = 0;

            foreach (ManagementObject queryObj in capacitySearcher.Get())
            {
                // Convert.ToUInt64 turns a null Capacity into 0, so a module that does not report
                // one adds nothing.
                totalRamBytes += Convert.ToUInt64(queryObj["Capacity"],
                    CultureInfo.InvariantCulture);
            }

            // Only the formatted text is kept; the raw byte count is not stored in any property.
            PhysicalMemory = Convert.ToInt64(totalRamBytes,
                CultureInfo.InvariantCulture).ToByteSizeToString();
            // Width then height, e.g. 1920 and 1080 give "1920x1080".
            ScreenResolution = "{0}x{1}".ToFormatInvariant(
                MonitorInfo.PhysicalScreenSize.Width,
                MonitorInfo.PhysicalScreenSize.Height);
            ScreenScaling = MonitorInfo.ScreenScalingFactor;

            // The order matters because DetectNetFx45 reads NetFx40Client and NetFx40Full as
            // DetectNetFx left them.
            DetectNetFx();
            DetectNetFx45();
        }

        #endregion Constructor


        #region Properties

        public string OSName { get; private set; }

        public string OSEdition { get; private set; }

        public string OSServicePack { get; private set; }

        public string OSVersion { get; private set; }

        public SoftwareArchitecture OSArchitecture { get; private set; }

        public string CpuName { get; private set; }

        public string PhysicalMemory { get; private set; }

        public string ScreenResolution { get; private set; }

        public float ScreenScaling { get; private set; }

        /// <summary>
        /// Each NetFx property keeps default(NetFxStatus) when no detection branch assigns it, e.g.
        /// NetFx45 when no listed Release value matches.
        /// </summary>
        public NetFxStatus NetFx10 { get; private set; }

        public NetFxStatus NetFx11 { get; private set; }

        public NetFxStatus NetFx20 { get; private set; }

        public NetFxStatus NetFx30 { get; private set; }

        public NetFxStatus NetFx35 { get; private set; }

        public NetFxStatus NetFx40Client { get; private set; }

        public NetFxStatus NetFx40Full { get; private set; }

        public NetFxStatus NetFx45 { get; private set; }

        public NetFxStatus NetFx451 { get; private set; }

        public NetFxStatus NetFx452 { get; private set; }

        public NetFxStatus NetFx46 { get; private set; }

        public NetFxStatus NetFx461 { get; private set; }

        public NetFxStatus NetFx462 { get; private set; }

        public NetFxStatus NetFx47 { get; private set; }

        public NetFxStatus NetFx471 { get; private set; }

        public NetFxStatus NetFx472 { get; private set; }

        public NetFxStatus NetFx48 { get; private set; }

        public NetFxStatus NetFxVNext { get; private set; }
        #endregion Properties


        #region Private Methods

        /// <summary>
        /// Only CpuName gets a fallback ("UnknownCPU"), covering the case where WMI returned no
        /// processor; the other null strings print as empty text, and blank lines separate the OS,
        /// hardware and .NET groups.
        /// </summary>
        protected override string BuildAllPropertiesMessage()
        {
            var sbMessage = new StringBuilder();

            // The base report comes first, and these lines are appended after it.
            sbMessage.Append(base.BuildAllPropertiesMessage());
            sbMessage.AppendLine("OSName : {0}".ToFormatInvariant(OSName));
            sbMessage.AppendLine("OSEdition : {0}".ToFormatInvariant(OSEdition));
            sbMessage.AppendLine("OSServicePack : {0}".ToFormatInvariant(
                OSServicePack));
            sbMessage.AppendLine("OSVersion : {0}".ToFormatInvariant(OSVersion));
            sbMessage.AppendLine("OSArchitecture : {0}".ToFormatInvariant(
                OSArchitecture));
            sbMessage.AppendLine();
            sbMessage.AppendLine("CpuName : {0}".ToFormatInvariant(
                CpuName ?? "UnknownCPU"));
            sbMessage.AppendLine("PhysicalMemory : {0}".ToFormatInvariant(
                PhysicalMemory));
            sbMessage.AppendLine("ScreenResolution : {0}".ToFormatInvariant(
                ScreenResolution));
            sbMessage.AppendLine("ScreenScaling : {0}".ToFormatInvariant(
                ScreenScaling));
            sbMessage.AppendLine();

            sbMessage.AppendLine("NetFx10 : {0}".ToFormatInvariant(NetFx10));
            sbMessage.AppendLine("NetFx11 : {0}".ToFormatInvariant(NetFx11));
            sbMessage.AppendLine("NetFx20 : {0}".ToFormatInvariant(NetFx20));
            sbMessage.AppendLine("NetFx30 : {0}".ToFormatInvariant(NetFx30));
            sbMessage.AppendLine("NetFx35 : {0}".ToFormatInvariant(NetFx35));
            sbMessage.AppendLine("NetFx40Client : {0}".ToFormatInvariant(
                NetFx40Client));
            sbMessage.AppendLine("NetFx40Full : {0}".ToFormatInvariant(
                NetFx40Full));
            sbMessage.AppendLine("NetFx45 : {0}".ToFormatInvariant(NetFx45));
            sbMessage.AppendLine("NetFx451 : {0}".ToFormatInvariant(NetFx451));
            sbMessage.AppendLine("NetFx452 : {0}".ToFormatInvariant(NetFx452));
            sbMessage.AppendLine("NetFx46 : {0}".ToFormatInvariant(NetFx46));
            sbMessage.AppendLine("NetFx461 : {0}".ToFormatInvariant(NetFx461));
            sbMessage.AppendLine("NetFx462 : {0}".ToFormatInvariant(NetFx462));
            sbMessage.AppendLine("NetFx47 : {0}".ToFormatInvariant(NetFx47));
            sbMessage.AppendLine("NetFx471 : {0}".ToFormatInvariant(NetFx471));
            sbMessage.AppendLine("NetFx472 : {0}".ToFormatInvariant(NetFx472));
            sbMessage.AppendLine("NetFx48 : {0}".ToFormatInvariant(NetFx48));
            sbMessage.AppendLine("NetFxVNext : {0}".ToFormatInvariant(
                NetFxVNext));
            sbMessage.AppendLine();
            return sbMessage.ToString();
        }

        /// <summary>
        /// Returns true on the first given number that equals Release under Full or under Client,
        /// with Full checked first for each number; an empty argument list gives false. The
        /// comparison goes through strings, so a DWORD matches an int with the same digits.
        /// </summary>
        private static bool CheckNetFx45(params int[] releaseNumber)
        {
            foreach (var num in releaseNumber)
            {
                if (Common.RegistreWindows.RegistryCheckValue(
                    Microsoft.Win32.RegistryHive.LocalMachine,
                    @"SOFTWARE\Microsoft\NET Framework Setup\NDP\v4\Full",
                    "Release", num))
                {
                    return true;
                }

                if (Common.RegistreWindows.RegistryCheckValue(
                    Microsoft.Win32.RegistryHive.LocalMachine,
                    @"SOFTWARE\Microsoft\NET Framework Setup\NDP\v4\Client",
                    "Release", num))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Reads only the Full key and is true only when Release is strictly greater than
        /// lastReleaseNumber, e.g. 528049 gives false and 528050 gives true; a missing or empty
        /// value gives false.
        /// </summary>
        private static bool CheckNetFx45Next(int lastReleaseNumber)
        {
            var value = Common.RegistreWindows.RegistryGetValue(
                Microsoft.Win32.RegistryHive.LocalMachine,
                @"SOFTWARE\Microsoft\NET Framework Setup\NDP\v4\Full",
                "Release");

            if (value is null)
            {
                return false;
            }

            var valueStr = value.ToString();

            if (string.IsNullOrEmpty(valueStr))
            {
                return false;
            }

            return valueStr.ToInt() > lastReleaseNumber;
        }

        /// <summary>
        /// Probes seven fixed registry values, then applies them from newest to oldest so that an
        /// older version found later overrides the NotInstalled set by a newer block. For example,
        /// with 4.0 Full and 3.5 both present, the Full block marks NetFx35 NotInstalled, then the
        /// 3.5 block sets it Installed and marks NetFx20 and NetFx30 Compatible. Versions that no
        /// block touches keep their default.
        /// </summary>
        private void DetectNetFx()
        {
            // For 1.0, the mere presence of a value named "3705" counts; every other version needs
            // an Install value equal to 1.
            var net10 = Common.RegistreWindows.RegistryValueExists(
                Microsoft.Win32.RegistryHive.LocalMachine,
                @"Software\Microsoft\.NET Framework\Policy\v1.0", "3705");
            var net11 = Common.RegistreWindows.RegistryCheckValue(
                Microsoft.Win32.RegistryHive.LocalMachine,
                @"SOFTWARE\Microsoft\NET Framework Setup\NDP\v1.1.4322",
                "Install", 1);
            var net20 = Common.RegistreWindows.RegistryCheckValue(
                Microsoft.Win32.RegistryHive.LocalMachine,
                @"SOFTWARE\Microsoft\NET Framework Setup\NDP\v2.0.50727",
                "Install", 1);
            var net30 = Common.RegistreWindows.RegistryCheckValue(
                Microsoft.Win32.RegistryHive.LocalMachine,
                @"SOFTWARE\Microsoft\NET Framework Setup\NDP\v3.0",
                "Install", 1);
            var net35 = Common.RegistreWindows.RegistryCheckValue(
                Microsoft.Win32.RegistryHive.LocalMachine,
                @"SOFTWARE\Microsoft\NET Framework Setup\NDP\v3.5",
                "Install", 1);
            var net40Client = Common.RegistreWindows.RegistryCheckValue(
                Microsoft.Win32.RegistryHive.LocalMachine,
                @"SOFTWARE\Microsoft\NET Framework Setup\NDP\v4\Client",
                "Install", 1);
            var net40Full = Common.RegistreWindows.RegistryCheckValue(
                Microsoft.Win32.RegistryHive.LocalMachine,
                @"SOFTWARE\Microsoft\NET Framework Setup\NDP\v4\Full",
                "Install", 1);

            if (net40Full)
            {
                NetFx10 = NetFxStatus.NotInstalled;
                NetFx11 = NetFxStatus.NotInstalled;
                NetFx20 = NetFxStatus.NotInstalled;
                NetFx30 = NetFxStatus.NotInstalled;
                NetFx35 = NetFxStatus.NotInstalled;
                // Client starts as Compatible under Full; if a Client install is also found, the
                // next block replaces this with Installed.
                NetFx40Client = NetFxStatus.Compatible;
                NetFx40Full = NetFxStatus.Installed;
            }
            if (net40Client)
            {
                NetFx10 = NetFxStatus.NotInstalled;
                NetFx11 = NetFxStatus.NotInstalled;
                NetFx20 = NetFxStatus.NotInstalled;
                NetFx30 = NetFxStatus.NotInstalled;
                NetFx35 = NetFxStatus.NotInstalled;
                NetFx40Client = NetFxStatus.Installed;
            }
            if (net35)
            {
                NetFx10 = NetFxStatus.NotInstalled;
                NetFx11 = NetFxStatus.NotInstalled;
                NetFx20 = NetFxStatus.Compatible;
                NetFx30 = NetFxStatus.Compatible;
                NetFx35 = NetFxStatus.Installed;
            }
            if (net30)
            {
                NetFx10 = NetFxStatus.NotInstalled;
                NetFx11 = NetFxStatus.NotInstalled;
                NetFx20 = NetFxStatus.Compatible;
                NetFx30 = NetFxStatus.Installed;
            }
            if (net20)
            {
                NetFx10 = NetFxStatus.NotInstalled;
                NetFx11 = NetFxStatus.NotInstalled;
                NetFx20 = NetFxStatus.Installed;
            }
            if (net11)
            {
                NetFx10 = NetFxStatus.NotInstalled;
                NetFx11 = NetFxStatus.Installed;
            }
            if (net10)
            {
                // Checked last, so when 1.0 is found its Installed status wins over the
                // NotInstalled set by every newer block.
                NetFx10 = NetFxStatus.Installed;
            }
        }

        /// <summary>
        /// The groups are tested in ascending order and any later match overwrites level, so the
        /// last matching group decides it; level 100 means Release is above every listed value. The
        /// version at that level becomes Installed, lower versions become Compatible, and higher
        /// ones stay unassigned. E.g. level 7 sets NetFx47 Installed, NetFx45 to NetFx462
        /// Compatible, and leaves NetFx471 through NetFxVNext untouched.
        /// </summary>
        private void DetectNetFx45()
        {
            var level = 0;

            if (CheckNetFx45(378389))
            {
                level = 1;
            }
            if (CheckNetFx45(378675, 378758))
            {
                level = 2;
            }
            if (CheckNetFx45(379893))
            {
                level = 3;
            }
            if (CheckNetFx45(393295, 393297))
            {
                level = 4;
            }
            if (CheckNetFx45(394254, 394271))
            {
                level = 5;
            }
            if (CheckNetFx45(394802, 394806))
            {
                level = 6;
            }
            if (CheckNetFx45(460798, 460805))
            {
                level = 7;
            }
            if (CheckNetFx45(461308, 461310))
            {
                level = 8;
            }
            if (CheckNetFx45(461814, 461808, 461814))
            {
                level = 9;
            }
            if (CheckNetFx45(528040, 528049))
            {
                level = 10;
            }
            // Evaluated last so that a Release beyond the final listed value sets level 100 even
            // when no earlier group matched.
            if (CheckNetFx45Next(528049))
            {
                level = 100;
            }

            // Only a NotInstalled status is upgraded, so an Installed 4.0 status from DetectNetFx
            // is kept.
            if ((NetFx40Client == NetFxStatus.NotInstalled) && (level >= 1))
            {
                NetFx40Client = NetFxStatus.Compatible;
            }
            if ((NetFx40Full == NetFxStatus.NotInstalled) && (level >= 1))
            {
                NetFx40Full = NetFxStatus.Compatible;
            }

            //.Net 4.5
            if (level == 1)
            {
                NetFx45 = NetFxStatus.Installed;
            }
            // Every version below uses this same pair of tests: a level equal to the version's
            // rank gives Installed, a higher level gives Compatible, and a lower one leaves the
            // property unassigned.
            if (level > 1)
            {
                NetFx45 = NetFxStatus.Compatible;
            }

            //.Net 4.5.1
            if (level == 2)
            {
                NetFx451 = NetFxStatus.Installed;
            }
            if (level > 2)
            {
                NetFx451 = NetFxStatus.Compatible;
            }

            //.Net 4.5.2
            if (level == 3)
            {
                NetFx452 = NetFxStatus.Installed;
            }
            if (level > 3)
            {
                NetFx452 = NetFxStatus.Compatible;
            }

            //.Net 4.6
            if (level == 4)
            {
                NetFx46 = NetFxStatus.Installed;
            }
            if (level > 4)
            {
                NetFx46 = NetFxStatus.Compatible;
            }

            //.Net 4.6.1
            if (level == 5)
            {
                NetFx461 = NetFxStatus.Installed;
            }
            if (level > 5)
            {
                NetFx461 = NetFxStatus.Compatible;
            }

            //.Net 4.6.2
            if (level == 6)
            {
                NetFx462 = NetFxStatus.Installed;
            }
            if (level > 6)
            {
                NetFx462 = NetFxStatus.Compatible;
            }

            //.Net 4.7
            if (level == 7)
            {
                NetFx47 = NetFxStatus.Installed;
            }
            if (level > 7)
            {
                NetFx47 = NetFxStatus.Compatible;
            }

            //.Net 4.7.1
            if (level == 8)
            {
                NetFx471 = NetFxStatus.Installed;
            }
            if (level > 8)
            {
                NetFx471 = NetFxStatus.Compatible;
            }

            //.Net 4.7.2
            if (level == 9)
            {
                NetFx472 = NetFxStatus.Installed;
            }
            if (level > 9)
            {
                NetFx472 = NetFxStatus.Compatible;
            }

            //.Net 4.8
            if (level == 10)
            {
                NetFx48 = NetFxStatus.Installed;
            }
            if (level > 10)
            {
                NetFx48 = NetFxStatus.Compatible;
            }

            //.Net vNext
            if (level == 100)
            {
                // VNext has no Compatible branch because no level above 100 exists.
                NetFxVNext = NetFxStatus.Installed;
            }
        }

        #endregion Private Methods
    }
}
