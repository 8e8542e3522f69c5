/*
 * Looks for listed programs, loaded libraries, window captions and browser address text on the
 * machine, and records each hit in a WardenResults object under a short code. DefaultDetector
 * builds one detector per check from the DetectorConstants arrays and runs them in turn. The
 * process and library detectors ask the WardenAgent for snapshots and compare names and hashes.
 * The window and browser detectors walk the desktop's windows through Win32 callbacks. Those
 * callbacks are static, so each detector parks its list and the results object in static fields
 * under a type lock for the length of one enumeration.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using TORRILOR.Util;

namespace TORRILOR.Warden
{
    /// <summary>
    /// Lists consumed by DefaultDetector; comparisons go through StringUtil.MatchText or
    /// ContainsText, so case handling is whatever those helpers do.
    /// </summary>
    public sealed class DetectorConstants
    {
        #region Set Enemy Windows Names

        public static readonly string[] EnemyWindowNames = new string[]{
            "OLLYDBG",
            "BRING",
            "WINPUSH",
            "WINPULL",
            "OPENBRING",
            "PROCESS MONITOR",
            "TSEARCH",
            "POKEREDGE",
            "POKERRNG",
			"WINHOLDEM",
			"OPENHOLDEM",
			"WINSCRAPE",
			"OPENSCRAPE",
            };

        #endregion

        #region Set Enemy Program Names

        public static readonly string[] EnemyProcessNames = new string[]{
            "bring",
            "winpush",
            "vmware",
            "vmware-authd",
            "vmware-tray",
            "vmnat",
			"openholdem",
			"winholdem",
			"sharkscope",
            "pokertracker",
            "pokertrackerhud",
            "HoldemInspector",
            "HoldemInspector2",
            "HoldemManager",
            "HMHud"
            };

        /// <summary>
        /// Compared against the SHAHash reported for each process by FindProcessDetector; entries
        /// are matched as they stand and not interpreted here.
        /// </summary>
        public static readonly string[] EnemyProcessHashs = new string[]{

            "201c47fa8331f62b2999197334e0cf147079c940",
            "4245fac79a0a9bfe1f4e20977b6b3c5d1ce86cbb","3593d73be7908c6d58a3a7f74cc5d09ac86855f4","3c055623253dea2338d19faa17ecd089932ae552","25574a9deabc2ed5e272cd92ce24d34f14e7a59e"

            };

        #endregion

        /// <summary>
        /// Passed to FindLibraryDetector with no hash list, so only name matches can be reported
        /// for libraries.
        /// </summary>
        public static readonly string[] EnemyDLLNames = new string[] { "CNData.dll", "OverlayDll.dll" };
        public static readonly string[] EnemyURLs = new string[] { "www.pokertableratings.com/search.php" };

    }

    /// <summary>
    /// Runs four checks in a fixed order: processes, libraries, window captions, browser address
    /// bars.
    /// </summary>
    class DefaultDetector : IDetector
    {
        private List<IDetector> m_Detectors;
        private WardenAgent m_Agent;
        public DefaultDetector(WardenAgent agent)
        {
            m_Agent = agent;
            m_Detectors = new List<IDetector>();
            m_Detectors.Add(new FindProcessDetector(m_Agent, DetectorConstants.EnemyProcessNames, DetectorConstants.EnemyProcessHashs));
            m_Detectors.Add(new FindLibraryDetector(m_Agent, DetectorConstants.EnemyDLLNames, null));
            m_Detectors.Add(new FindWindowDetector(m_Agent, DetectorConstants.EnemyWindowNames));
            m_Detectors.Add(new InternetBrowserDetector(m_Agent, DetectorConstants.EnemyURLs));
        }
        #region IDetector Members

        public void Detect(WardenResults results)
        {
            // Each detector is wrapped separately, so an exception in one is swallowed and the
            // remaining detectors still run; hits added before the throw stay in results.
            foreach (IDetector detector in m_Detectors)
            {
                try
                {
                    detector.Detect(results);
                }
                catch (Exception)
                {
                }
            }
        }

        #endregion

    }

    class FindLibraryDetector : IDetector
    {
        private WardenAgent m_Agent;
        private string[] m_Names;
        private string[] m_Hashes;
        public FindLibraryDetector(WardenAgent agent, string[] names, string[] hashes)
        {
            m_Agent = agent;
            m_Names = names;
            m_Hashes = hashes;
        }

        #region IDetector Members

        public void Detect(WardenResults results)
        {
            // Takes one snapshot from the agent and reuses it for every name, so all names are
            // checked against the same library list.
            List<LibraryInfo> envLibraries = m_Agent.GetLoadedLibraries();
            foreach (string name in m_Names)
            {
                foreach (LibraryInfo library in envLibraries)
                {
                    if (StringUtil.MatchText(library.Name, name))
                    {
                        results.Add("ELF", new KeyValuePair<string, string>("val", library.Name));
                    }
                    // The hash test sits inside the name loop, so with a non-null hash list a hash
                    // hit is added once for each entry in m_Names; with a null list, as
                    // DefaultDetector passes, it is skipped entirely.
                    if (!string.IsNullOrEmpty(library.SHAHash) && m_Hashes != null)
                    {
                        foreach (string hash in m_Hashes)
                        {
                            if (StringUtil.MatchText(library.SHAHash, hash))
                            {
                                // The matching hash is passed as an extra argument, while the pair
                                // carries the library name.
                                results.Add("EPH", new KeyValuePair<string, string>("val", library.Name), hash);
                            }
                        }
                    }
                }

            }
        }

        #endregion
    }

    class FindProcessDetector : IDetector
    {
        private WardenAgent m_Agent;
        private string[] m_Names;
        private string[] m_Hashes;
        public FindProcessDetector(WardenAgent agent, string[] names, string[] hashes)
        {
            m_Agent = agent;
            m_Names = names;
            m_Hashes = hashes;
        }

        #region IDetector Members

        public void Detect(WardenResults results)
        {
            // Same shape as the library check: one process snapshot, then every name against every
            // process, with hash hits recorded under the same code the library check uses.
            List<ProcessInfo> runningProcesses = m_Agent.GetRunningProcesses();
            foreach (string name in m_Names)
            {
                foreach (ProcessInfo process in runningProcesses)
                {
                    if (StringUtil.MatchText(process.Name, name))
                    {
                        results.Add("EPF", new KeyValuePair<string, string>("val", process.Name));
                    }
                    if (!string.IsNullOrEmpty(process.SHAHash) && m_Hashes != null)
                    {
                        foreach (string hash in m_Hashes)
                        {
                            if (StringUtil.MatchText(process.SHAHash, hash))
                            {
                                results.Add("EPH", new KeyValuePair<string, string>("val", process.Name), hash);
                            }
                        }
                    }
                }

            }
        }
        #endregion
    }
    class FindWindowDetector : IDetector
    {
        private WardenAgent m_Agent;
        private string[] m_Names;
        public FindWindowDetector(WardenAgent agent, string[] names)
        {
            m_Agent = agent;
            m_Names = names;
        }

        #region IDetector Members

        public void Detect(WardenResults results)
        {
            foreach(string name in m_Names)
            {
                // First pass asks Win32 for a top-level window whose caption equals the name
                // exactly.
                if (WindowsInterop.FindWindowByCaption(IntPtr.Zero, name) != IntPtr.Zero)
                {
                    results.Add("EWF", new KeyValuePair<string, string>("val", name));
                }

            }

            // EnumWindows calls the static EnumProc synchronously, which can only reach the name
            // list and results through static fields; the lock keeps a second caller from swapping
            // those fields mid-enumeration. A name found by the first pass can be added again by
            // this pass.
            lock (typeof(FindWindowDetector))
            {
                m_TmpNames = m_Names;
                m_Results = results;
                WindowsInterop.EnumWindows(new WindowsInterop.CallBackPtr(FindWindowDetector.EnumProc), 0);
            }
        }
        static string[] m_TmpNames = null;
        static WardenResults m_Results;

        /// <summary>
        /// Called once per top-level window. A name counts when MatchText accepts the whole
        /// caption, or when the caption contains the name with a space before or after it; for name
        /// "ABC", a caption "Tool ABC" matches through " ABC".
        /// </summary>
        static bool EnumProc(IntPtr hwnd, int lParam)
        {
            string Caption = WindowsInterop.SafeGetWindowText(hwnd);
            foreach (string name in m_TmpNames) {
                if (StringUtil.MatchText(name, Caption)||StringUtil.ContainsText(Caption," "+name)|| StringUtil.ContainsText(Caption, name + " ")) {
                    m_Results.Add("EWF", new KeyValuePair<string, string>("val", name));
                }
            }
            // Returning true tells EnumWindows to keep going, so every window is inspected even
            // after a hit.
            return true;
        }
        #endregion
    }

    class InternetBrowserDetector : IDetector
    {
        private WardenAgent m_Agent;
        private string[] m_Urls;
        public InternetBrowserDetector(WardenAgent agent, string[] urls)
        {
            m_Agent = agent;
            m_Urls = urls;
        }
        static string[] m_TmpUrls = null;
        static WardenResults m_Results;
        /// <summary>
        /// Runs for each child of a matched top-level window; only child windows whose class is one
        /// of the two listed edit classes have their text read.
        /// </summary>
        static bool EnumChildWindowsProc(IntPtr hwnd, int lParam)
        {
            string ClassName = WindowsInterop.SafeGetClassName(hwnd);
            switch (ClassName) {
                case "Edit":
                case "Chrome_AutocompleteEditView":
                    string Text = WindowsInterop.GetWindowTextFromMessage(hwnd);
                    if (!string.IsNullOrEmpty(Text)) {
                        foreach (string url in m_TmpUrls)
                        {
                            if (StringUtil.MatchText(Text, url) || StringUtil.MatchText(Text, "http://" + url) || StringUtil.ContainsText(Text, " " + url) || StringUtil.ContainsText(Text, url + " "))
                            {
                                m_Results.Add("EUF", new KeyValuePair<string, string>("val", url));
                            }
                        }
                    }
                    break;
                
            }
            return true;
        }
        /// <summary>
        /// Top-level filter: only windows whose class is in the listed set are searched further.
        /// </summary>
        static bool EnumWindowsProc(IntPtr hwnd, int lParam)
        {
            string ClassName = WindowsInterop.SafeGetClassName(hwnd);
            switch (ClassName) {
                case "IEFrame":
                case "Chrome_WidgetWin_0":
                    // Descends into that window's children so EnumChildWindowsProc can check each
                    // one's text.
                    WindowsInterop.EnumChildWindows(hwnd, EnumChildWindowsProc, 0);
                    break;
                case "MozillaUIWindowClass":
                    Guid IID_IAccessible = new Guid("{618736E0-3C3D-11CF-810C-00AA00389B71}");
                    object oAccessible = null;
                    uint dResult = WindowsInterop.AccessibleObjectFromWindow(hwnd, (uint)WindowsInterop.AccRoot.OBJID_CLIENT, ref IID_IAccessible, ref oAccessible);
                    Accessibility.IAccessible accessible = (Accessibility.IAccessible)oAccessible;
                    object[] arr = new object[(int)accessible.accChildCount];
                    int result = 0;
                    WindowsInterop.AccessibleChildren(accessible, 0, accessible.accChildCount - 1, arr, out result);
                    break;
            }
            return true;
        }

        #region IDetector Members

        public void Detect(WardenResults results)
        {
            // Same static-field handoff as FindWindowDetector; the lock covers the whole walk,
            // including the child enumerations started from EnumWindowsProc.
            lock (typeof(InternetBrowserDetector))
            {
                m_TmpUrls = m_Urls;
                m_Results = results;
                WindowsInterop.EnumWindows(new WindowsInterop.CallBackPtr(EnumWindowsProc), 0);
            }
        }

        #endregion
    }
}
