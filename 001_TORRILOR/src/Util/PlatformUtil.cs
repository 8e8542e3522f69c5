/*
 * Collects facts about the host machine and the running application and formats them as text
 * blocks or URL parameters. The section builders (client, OS, memory, drive, DirectX) each write a
 * titled block into a StringBuilder. GetSystemInfoString trims and joins those blocks. The forUI
 * flag switches labels to localized strings and drops machine-specific details. A second path
 * reads registry keys for the default browser and its version, plus the framework and OS version,
 * and appends them as query parameters to an update URI.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Management;
using System.Windows.Media;
using Microsoft.Win32;
using System.Threading;
using System.Text;

namespace TORRILOR.Util
{
    public static class PlatformUtil
    {
        /// <summary>
        /// Hard-wired to false, so GetClientInfoString always labels the build as desktop.
        /// </summary>
        public static bool IsSilverLight
        {
            get { return false; }
        }

        #region App info, OS detection

        /// <summary>
        /// Maps Environment.OSVersion to the OSVersion enum by platform, then major and minor
        /// version. Under Win32NT, major 5 with minor 2 or higher gives Win2003. Major 6 with minor
        /// 2 or higher gives Win8. Any major outside 3 to 6, for example 10, falls to UnknownOS.
        /// </summary>
        public static OSVersion GetOsVersion()
        {
            var os = Environment.OSVersion;
            var version = os.Version;
            switch (os.Platform)
            {
                case PlatformID.Win32NT:
                    switch (version.Major)
                    {
                        case 3:
                            return OSVersion.WinNT351;
                        case 4:
                            return OSVersion.WinNT4;
                        case 5:
                            if (version.Minor == 0)
                            {
                                return OSVersion.Win2000;
                            }
                            else if (version.Minor == 1)
                            {
                                return OSVersion.WinXP;
                            }
                            else
                            {
                                return OSVersion.Win2003;
                            }
                        case 6:
                            switch (version.Minor)
                            {
                                case 0:
                                    return OSVersion.Vista;
                                case 1:
                                    return OSVersion.Win7;
                                default:
                                    return OSVersion.Win8;
                            }
                        default:
                            return OSVersion.UnknownOS;
                    }
                // Win32Windows is told apart by minor version alone: 0, 10 and 90 are recognised,
                // and any other minor is unknown.
                case PlatformID.Win32Windows:
                    switch (version.Minor)
                    {
                        case 0:
                            return OSVersion.Win95;
                        case 10:
                            return OSVersion.Win98;
                        case 90:
                            return OSVersion.WinME;
                        default:
                            return OSVersion.UnknownOS;
                    }
                default:
                    return OSVersion.UnknownOS;
            }
        }

        /// <summary>
        /// Returns text such as ".Net v4 SP 0" built from the registry, or an empty string if any
        /// step throws, for example when the key is missing.
        /// </summary>
        private static string GetDotNetFrameworkInfo()
        {
            try
            {
                var info = new StringBuilder();
                RegistryKey registryKey;

                registryKey = Registry.LocalMachine.OpenSubKey("SOFTWARE\\Microsoft\\NET Framework Setup\\NDP");
                var baseInstances = registryKey.GetSubKeyNames();
                // Takes the last subkey name in the order GetSubKeyNames returns them as the
                // version label.
                var version = baseInstances[baseInstances.Length - 1];

                // The "SP" value defaults to 0 when absent, so its text is whatever that value or
                // the default converts to.
                var service = registryKey.OpenSubKey(baseInstances[baseInstances.Length - 1]).GetValue("SP", 0).ToString();
                info.Append(string.Format(".Net {0}", version));
                if (!string.IsNullOrEmpty(service))
                {
                    info.Append(string.Format(" SP {0}", service));
                }

                return info.ToString();
            }
            catch (Exception)
            {
            }
            return string.Empty;
        }

        /// <summary>
        /// Each section is trimmed and followed by a blank line. The UI form puts memory before OS
        /// and leaves out DirectX. The full form adds the DirectX block at the end.
        /// </summary>
        public static string GetSystemInfoString(bool forUI = false)
        {
            if (forUI)
            {
                return string.Format("{0}\r\n\r\n{1}\r\n\r\n{2}\r\n\r\n{3}\r\n",
                    GetClientInfoString(true).Trim(), GetMemoryInfoString(true).Trim(),
                    GetOSInfoString(true).Trim(), GetDriveInfoString(true).Trim());
            }
            else
            {
                return string.Format("{0}\r\n\r\n{1}\r\n\r\n{2}\r\n\r\n{3}\r\n\r\n{4}\r\n\r\n",
                    GetClientInfoString().Trim(), GetOSInfoString().Trim(), GetMemoryInfoString().Trim(),
                    GetDriveInfoString().Trim(), GetDirectXInfoString().Trim());
            }
        }

        /// <summary>
        /// Builds the "Client Info" block. If any lookup throws, the catch keeps whatever lines
        /// were already appended, so the block can be partial rather than empty.
        /// </summary>
        public static string GetClientInfoString(bool forUI = false)
        {
            var info = new StringBuilder();
            try
            {
                info.AppendFormat("{0}:\r\n", forUI ? TORRILOR.Localization.Translations.Dialog_About_SysInfo_ClientInfo : "Client Info");
                info.AppendFormat("------------\r\n");
                info.AppendFormat("   {0}:  {1}\r\n", forUI ? TORRILOR.Localization.Translations.Dialog_About_SysInfo_ClientVersion : "Client Version", System.Reflection.Assembly.GetEntryAssembly().GetName().Version);
                info.AppendFormat("   {0}:  {1} ({2})\r\n", forUI ? TORRILOR.Localization.Translations.Dialog_About_SysInfo_ApplicationVersion : "TORRILOR Version", TORRILORApplication.Current.VersionDetails, IsSilverLight ? (forUI ? TORRILOR.Localization.Translations.Dialog_About_SysInfo_SilverLight : "SilverLight") : (forUI ? TORRILOR.Localization.Translations.Dialog_About_SysInfo_Desktop : "Desktop"));
                if (!forUI)
                {
                    // TimeSpan custom formatting drops the sign, so it is prepended by hand. An
                    // offset of −5 hours gives "UTC-05:00" and +5:30 gives "UTC+05:30".
                    TimeSpan offset = TimeZone.CurrentTimeZone.GetUtcOffset(DateTime.Now);
                    string timeZoneOffset = (offset < TimeSpan.Zero ? "-" : "+") + offset.ToString("hh\\:mm");
                    info.AppendFormat("   Time Zone:  UTC{0}\r\n", timeZoneOffset);
                }
            }
            catch
            {
            }
            return info.ToString();
        }

        /// <summary>
        /// Queries WMI for the operating system caption and takes the first result, or "Unknown" if
        /// none comes back. Exceptions are not caught here; the caller's try block absorbs them.
        /// </summary>
        private static string GetOsFriendlyName()
        {
            ManagementObjectSearcher searcher = new ManagementObjectSearcher("SELECT Caption FROM Win32_OperatingSystem");

            var description = searcher.Get().OfType<ManagementObject>().Select(x => x.GetPropertyValue("Caption")).FirstOrDefault();
            if (description == null)
                return "Unknown";
            else
                return description.ToString();
        }

        /// <summary>
        /// Builds the OS block. The machine id and the raw OS version string appear only in the
        /// non-UI form.
        /// </summary>
        public static string GetOSInfoString(bool forUI = false)
        {
            var info = new StringBuilder();
            try
            {
                info.AppendFormat("{0}:\r\n", forUI ? TORRILOR.Localization.Translations.Dialog_About_SysInfo_OSInfo : "OS Info");
                info.AppendFormat("------------\r\n");
                if (!forUI)
                {
                    info.AppendFormat("   Machine Id:  {0}\r\n", SecurityUtil.GetMachineID());
                }
                info.AppendFormat("   {0}:  {1}\r\n", forUI ? TORRILOR.Localization.Translations.Dialog_About_SysInfo_OS : "OS", GetOsFriendlyName());
                if (!forUI)
                {
                    info.AppendFormat("   OS Version:  {0}\r\n", Environment.OSVersion);
                }
                info.AppendFormat("   {0}:  {1}\r\n", forUI ? TORRILOR.Localization.Translations.Dialog_About_SysInfo_CLRVersion : "CLR Version", Environment.Version);
                info.AppendFormat("   {0}:  {1}\r\n", forUI ? TORRILOR.Localization.Translations.Dialog_About_SysInfo_NetVersion : ".NET Version", GetDotNetFrameworkInfo());
                info.AppendFormat("   {0}:  {1}\r\n", forUI ? TORRILOR.Localization.Translations.Dialog_About_SysInfo_Language : "Language", Thread.CurrentThread.CurrentCulture.Name);
                // The WPF rendering tier is held in the high-order word, so shifting right by 16
                // turns 0x00020000 into tier 2.
                info.AppendFormat("   {0}:  {1}\r\n", forUI ? TORRILOR.Localization.Translations.Dialog_About_SysInfo_RenderCapability : "Render Capability", RenderCapability.Tier >> 16);
            }
            catch
            {
            }
            return info.ToString();
        }
        #endregion

        #region CPU, Memory Info
        /// <summary>
        /// Total and available physical memory come from PerformanceInfo. The working set is this
        /// process's. All three are formatted by BytesToString.
        /// </summary>
        private static string GetMemoryInfoString(bool forUI = false)
        {
            var info = new StringBuilder();
            try
            {
                info.AppendFormat("{0}:\r\n", forUI ? TORRILOR.Localization.Translations.Dialog_About_SysInfo_MemoryInfo : "Memory Info");
                info.AppendFormat("------------\r\n");
                info.AppendFormat("   {0}:  {1}\r\n", forUI ? TORRILOR.Localization.Translations.Dialog_About_SysInfo_TotalMemory : "Total Memory", BytesToString(PerformanceInfo.GetTotalMemory()));
                info.AppendFormat("   {0}:  {1}\r\n", forUI ? TORRILOR.Localization.Translations.Dialog_About_SysInfo_AvailableMemory : "Available Memory", BytesToString(PerformanceInfo.GetPhysicalAvailableMemory()));
                info.AppendFormat("   {0}:  {1}\r\n", forUI ? TORRILOR.Localization.Translations.Dialog_About_SysInfo_WorkingSet : "Working Set", BytesToString(System.Environment.WorkingSet));
            }
            catch
            {
            }
            return info.ToString();
        }

        /// <summary>
        /// Converts a byte count to a value rounded to one decimal place plus a unit suffix. Zero
        /// or negative input returns the raw number with "B", e.g. "0B".
        /// </summary>
        private static string BytesToString(long byteCount)
        {
            string[] suf = { "B", "KB", "MB", "GB", "TB", "PB", "EB" }; //Longs run out around EB
            if (byteCount <= 0)
                return byteCount + suf[0];
            var abs = Math.Abs(byteCount);
            // The floor of log base 1024 picks the suffix index. For 1536 bytes, log₁₀₂₄ is about
            // 1.06, so the place is 1. Then 1536/1024 = 1.5, giving "1.5KB". 1023 gives place 0
            // and "1023B".
            int place = Convert.ToInt32(Math.Floor(Math.Log(abs, 1024)));
            double num = Math.Round(abs / Math.Pow(1024, place), 1);
            return (Math.Sign(byteCount) * num) + suf[place];
        }
        #endregion

        #region DirectX
        /// <summary>
        /// Reads the DirectX "Version" registry value. Returns an empty string if anything throws,
        /// so GetSystemInfoString then inserts an empty section.
        /// </summary>
        private static string GetDirectXInfoString()
        {
            try
            {
                var info = new StringBuilder();
                RegistryKey registryKey;

                registryKey = Registry.LocalMachine.OpenSubKey("SOFTWARE\\Microsoft\\DirectX");
                info.Append("DirectX Info:\r\n---------");
                info.Append(string.Format("\r\n   Version: {0}", registryKey.GetValue("Version")));

                return info.ToString();
            }
            catch { }
            return string.Empty;
        }
        #endregion

        #region Drive Information

        /// <summary>
        /// Describes the drive that holds the log file directory, found through its root path.
        /// Format and type are shown only in the non-UI form. A failure keeps whatever lines were
        /// already written.
        /// </summary>
        private static string GetDriveInfoString(bool forUI = false)
        {
            var info = new StringBuilder();
            try
            {
                var dinfo = new DriveInfo(Directory.GetDirectoryRoot(FileFolderUtil.GetLogFileDirectory()));
                info.AppendFormat("{0}:\r\n", forUI ? TORRILOR.Localization.Translations.Dialog_About_SysInfo_DriveInfo : "Drive Info");
                info.AppendFormat("------------\r\n");
                info.AppendFormat("   {0}:  {1}\r\n", forUI ? TORRILOR.Localization.Translations.Dialog_About_SysInfo_RootDirectory : "Root Directory", dinfo.RootDirectory);
                if (!forUI)
                {
                    info.Append(string.Format("   Drive Format:  {0}\r\n", dinfo.DriveFormat));
                    info.Append(string.Format("   Drive Type:  {0}\r\n", dinfo.DriveType));
                }
                info.AppendFormat("   {0}:  {1}\r\n", forUI ? TORRILOR.Localization.Translations.Dialog_About_SysInfo_TotalSize : "Total Size", BytesToString(dinfo.TotalSize));
                info.AppendFormat("   {0}:  {1}\r\n", forUI ? TORRILOR.Localization.Translations.Dialog_About_SysInfo_FreeSpace : "Free Space", BytesToString(dinfo.AvailableFreeSpace));
            }
            catch { }
            return info.ToString();
        }
        #endregion

        #region Google Analytics

        /// <summary>
        /// Appends OS, framework, IE and default-browser parameters to the URI. The leading "&amp;"
        /// assumes the URI already has a query string. Any exception from the lookups is logged as
        /// a warning, and the unchanged URI is returned.
        /// </summary>
        public static Uri AddGoogleAnalyticsData(Uri updateUri, string site)
        {
            try
            {
                var browser = GetDefaultBrowser();
                if (string.IsNullOrEmpty(browser))
                {
                    // When the per-user URL association gives nothing, the .html file class is
                    // used instead.
                    browser = GetXPDefaultBrowser();
                }
                // GetDefaultBrowserVersion ends its result with a newline, so that character
                // becomes part of the Brow parameter.
                return new Uri(updateUri.AbsoluteUri + string.Format("&OS={0}&Net={1}&IE={2}&Brow={3}", PlatformUtil.GetOsVersion(), GetDotNetFrameworkInfo(), GetIEVersion(), GetDefaultBrowserVersion(browser)));
            }
            catch (Exception ex)
            {
                Log.Warning("Error getting system information: " + ex.Message, null);
                return updateUri;
            }
        }

        /// <summary>
        /// Reads the ProgId the user chose for http links. Returns an empty string when that key
        /// does not exist. The key is closed in finally on every path.
        /// </summary>
        private static string GetDefaultBrowser()
        {
            RegistryKey registryKey = null;
            try
            {
                registryKey = Registry.CurrentUser.OpenSubKey("Software\\Microsoft\\Windows\\Shell\\Associations\\UrlAssociations\\http\\UserChoice");
                if (registryKey != null)
                {
                    return registryKey.GetValue("Progid", "", RegistryValueOptions.DoNotExpandEnvironmentNames).ToString();
                }
            }
            finally
            {
                if (registryKey != null)
                    registryKey.Close();
            }

            return string.Empty;
        }

        /// <summary>
        /// Returns the lower-cased default value of the current user's .html class key. The key is
        /// closed in finally even if reading fails.
        /// </summary>
        private static string GetXPDefaultBrowser()
        {
            RegistryKey registryKey = null;
            try
            {
                registryKey = Registry.CurrentUser.OpenSubKey("Software\\Classes\\.html");
                return registryKey.GetValue((string)null).ToString().ToLower();
            }
            finally
            {
                if (registryKey != null)
                    registryKey.Close();
            }
        }

        /// <summary>
        /// Prefers the "svcVersion" value and falls back to "Version" under the same key. Returns
        /// an empty string when neither is set.
        /// </summary>
        private static string GetIEVersion()
        {
            var value = Registry.LocalMachine.OpenSubKey("Software\\Microsoft\\Internet Explorer").GetValue("svcVersion");
            if (value != null)
            {
                return value.ToString();
            }
            value = Registry.LocalMachine.OpenSubKey("Software\\Microsoft\\Internet Explorer").GetValue("Version");
            if (value != null)
            {
                return value.ToString();
            }
            return string.Empty;
        }

        /// <summary>
        /// Tests the browser name case-insensitively against each known name and returns a short
        /// prefix plus that browser's version. An empty name or no match gives an empty string.
        /// </summary>
        private static string GetDefaultBrowserVersion(string browser)
        {
            if (!string.IsNullOrEmpty(browser))
            {
                // This check runs first, so any name containing "ie" anywhere takes this branch
                // before the later checks are tried.
                if (browser.ToLower().Contains("ie"))
                {
                    return "IE-" + GetIEVersion() + "\n";
                }
                if (browser.ToLower().Contains("chrome"))
                {
                    return "Ch-" + GetChromeVersion() + "\n";
                }
                if (browser.ToLower().Contains("firefox"))
                {
                    return "Ff-" + GetFirefoxVersion() + "\n";
                }
                if (browser.ToLower().Contains("opera"))
                {
                    return "Op-" + GetOperaVersion() + "\n";
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// The App Paths default value holds the executable path, and the version comes from that
        /// file's version resource. Registry.GetValue returns null when the key is absent, which
        /// moves on to the uninstall key.
        /// </summary>
        private static string GetChromeVersion()
        {
            var value = Registry.GetValue("HKEY_LOCAL_MACHINE\\Software\\Microsoft\\Windows\\CurrentVersion\\App Paths\\chrome.exe", "", null);
            if (value != null)
            {
                return FileVersionInfo.GetVersionInfo(value.ToString()).FileVersion;
            }
            var regKey = Registry.LocalMachine.OpenSubKey("SOFTWARE\\Wow6432Node\\Microsoft\\Windows\\CurrentVersion\\Uninstall\\Google Chrome");
            if (regKey != null)
            {
                return regKey.GetValue("Version").ToString();
            }
            return String.Empty;
        }

        /// <summary>
        /// Reads the version only when the App Paths entry exists and points at a file that exists.
        /// Otherwise returns an empty string.
        /// </summary>
        private static string GetFirefoxVersion()
        {
            var value = Registry.GetValue("HKEY_LOCAL_MACHINE\\SOFTWARE\\Microsoft\\Windows\\CurrentVersion\\App Paths\\firefox.exe", "", null);
            if (value != null && File.Exists(value.ToString()))
            {
                return FileVersionInfo.GetVersionInfo(value.ToString()).FileVersion;
            }
            return string.Empty;
        }

        private static string GetOperaVersion()
        {
            var value = Registry.GetValue("HKEY_LOCAL_MACHINE\\SOFTWARE\\Microsoft\\Windows\\CurrentVersion\\App Paths\\opera.exe", "", null);
            if (value != null)
            {
                // Quotes around the registered path are stripped before File.Exists, which would
                // otherwise not match a quoted path.
                var operaPath = value.ToString().Replace("\"", "");
                if (File.Exists(operaPath))
                {
                    return FileVersionInfo.GetVersionInfo(operaPath).FileVersion;
                }
            }
            return string.Empty;
        }

        #endregion
    }
}
