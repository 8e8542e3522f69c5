using System;
using System.IO;
using System.Runtime.InteropServices;

namespace TORRILOR.Util
{
    /// <summary>
    /// The machine's physical memory, from the Windows performance information (psapi), or from
    /// /proc/meminfo where that is missing. Each method returns 0 when nothing can be read.
    /// </summary>
    public static class PerformanceInfo
    {
        [StructLayout(LayoutKind.Sequential)]
        private struct PERFORMANCE_INFORMATION
        {
            public int cb;
            public IntPtr CommitTotal;
            public IntPtr CommitLimit;
            public IntPtr CommitPeak;
            public IntPtr PhysicalTotal;
            public IntPtr PhysicalAvailable;
            public IntPtr SystemCache;
            public IntPtr KernelTotal;
            public IntPtr KernelPaged;
            public IntPtr KernelNonpaged;
            public IntPtr PageSize;
            public int HandleCount;
            public int ProcessCount;
            public int ThreadCount;
        }

        [DllImport("psapi.dll", SetLastError = true)]
        [return: MarshalAs(UnmanagedType.Bool)]
        private static extern bool GetPerformanceInfo(out PERFORMANCE_INFORMATION performanceInformation, int size);

        /// <summary>
        /// Total physical memory in bytes.
        /// </summary>
        public static long GetTotalMemory()
        {
            PERFORMANCE_INFORMATION info;
            if (TryGetPerformanceInfo(out info))
                return info.PhysicalTotal.ToInt64() * info.PageSize.ToInt64();
            return ReadMemInfo("MemTotal:");
        }

        /// <summary>
        /// Physical memory available to programs now, in bytes.
        /// </summary>
        public static long GetPhysicalAvailableMemory()
        {
            PERFORMANCE_INFORMATION info;
            if (TryGetPerformanceInfo(out info))
                return info.PhysicalAvailable.ToInt64() * info.PageSize.ToInt64();
            long available = ReadMemInfo("MemAvailable:");
            return available > 0 ? available : ReadMemInfo("MemFree:");
        }

        private static bool TryGetPerformanceInfo(out PERFORMANCE_INFORMATION info)
        {
            info = new PERFORMANCE_INFORMATION();
            if (Environment.OSVersion.Platform != PlatformID.Win32NT)
                return false;
            try
            {
                return GetPerformanceInfo(out info, Marshal.SizeOf(typeof(PERFORMANCE_INFORMATION)));
            }
            catch (Exception)
            {
                // psapi missing (not Windows); the caller falls back.
                return false;
            }
        }

        // Reads one "Name:   12345 kB" line of /proc/meminfo, in bytes.
        private static long ReadMemInfo(string name)
        {
            try
            {
                foreach (string line in File.ReadAllLines("/proc/meminfo"))
                {
                    if (!line.StartsWith(name, StringComparison.Ordinal))
                        continue;
                    string[] parts = line.Substring(name.Length).Trim().Split(' ');
                    long value;
                    if (long.TryParse(parts[0], out value))
                        return parts.Length > 1 && StringUtil.MatchText(parts[parts.Length - 1], "kB") ? value * 1024 : value;
                }
            }
            catch (Exception)
            {
                // No /proc on this system.
            }
            return 0;
        }
    }
}
