using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using TORRILOR.Service;
using TORRILOR.Util;

namespace TORRILOR.Warden
{
    /// <summary>
    /// Runs the Warden commands the lobby relays: reports the client's version and hash, lists the
    /// top-level windows, and runs the detectors over the running processes, the loaded libraries
    /// and the open windows. ServiceLocator creates it as the one <see cref="IWardenAgent"/>.
    /// </summary>
    public sealed class WardenAgent : BaseTORRILORService<WardenAgent>, IWardenAgent
    {
        private readonly Dictionary<string, string> m_HashCache = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

        /// <summary>
        /// Creates the agent; registering it initializes it.
        /// </summary>
        public WardenAgent()
            : base(true)
        {
        }

        /// <summary>
        /// Runs a command on a pool thread and hands its results to the collector: results of
        /// <see cref="WardenCommand.AutoDetect"/> go to SendAlert when something was found, all
        /// others to AddResult. A command the agent does not carry out is answered with an "UNS"
        /// entry naming it.
        /// </summary>
        /// <param name="collector">Creates the results and receives them.</param>
        /// <param name="requestId">The id of the request.</param>
        /// <param name="cmd">The command.</param>
        /// <param name="args">The command's arguments.</param>
        public void Perform(IWardenResultsCollector collector, string requestId, WardenCommand cmd, params string[] args)
        {
            CheckNotDisposed();
            if (collector == null)
            {
                throw new ArgumentNullException("collector");
            }
            ThreadPool.QueueUserWorkItem(delegate { Run(collector, requestId, cmd); });
        }

        private void Run(IWardenResultsCollector collector, string requestId, WardenCommand cmd)
        {
            try
            {
                WardenResults results = collector.CreateResults(requestId, cmd == WardenCommand.AutoDetect);
                try
                {
                    Collect(results, cmd);
                }
                catch (Exception exc)
                {
                    Log.Warning(exc, "Warden command " + cmd + " failed");
                    results.Add("ERR", new KeyValuePair<string, string>("val", cmd.ToString()), exc.Message);
                }

                if (!results.IsAutoDetect)
                {
                    collector.AddResult(results);
                }
                else if (results.Count > 0)
                {
                    collector.SendAlert(results);
                }
            }
            catch (Exception exc)
            {
                Log.Warning(exc, "Warden results not delivered");
            }
        }

        private void Collect(WardenResults results, WardenCommand cmd)
        {
            Assembly client = Assembly.GetEntryAssembly() ?? typeof(WardenAgent).Assembly;
            switch (cmd)
            {
                case WardenCommand.ClientVersion:
                    results.Add("VER", new KeyValuePair<string, string>("val", client.GetName().Version.ToString()));
                    break;
                case WardenCommand.ClientHash:
                    results.Add("HASH", new KeyValuePair<string, string>("val", Path.GetFileName(client.Location)), HashFile(client.Location));
                    break;
                case WardenCommand.Detect:
                case WardenCommand.AutoDetect:
                    new DefaultDetector(this).Detect(results);
                    break;
                case WardenCommand.GetAllWnd:
                    WindowsInterop.EnumWindows(delegate(IntPtr hwnd, int lParam)
                    {
                        string caption = WindowsInterop.SafeGetWindowText(hwnd);
                        if (!string.IsNullOrEmpty(caption))
                        {
                            results.Add("WND", new KeyValuePair<string, string>("val", caption));
                        }
                        return true;
                    }, 0);
                    break;
                default:
                    results.Add("UNS", new KeyValuePair<string, string>("val", cmd.ToString()));
                    break;
            }
        }

        /// <summary>
        /// The processes running on this machine, with the hash of each image file the agent can
        /// read.
        /// </summary>
        /// <returns>One entry per process.</returns>
        public List<ProcessInfo> GetRunningProcesses()
        {
            List<ProcessInfo> list = new List<ProcessInfo>();
            foreach (Process process in Process.GetProcesses())
            {
                using (process)
                {
                    string name;
                    try
                    {
                        name = process.ProcessName;
                    }
                    catch (Exception)
                    {
                        // The process ended while the list was read.
                        continue;
                    }
                    string path = null;
                    try
                    {
                        path = process.MainModule.FileName;
                    }
                    catch (Exception)
                    {
                        // Another user's or a system process: listed by name only.
                    }
                    list.Add(new ProcessInfo(name, HashFile(path)));
                }
            }
            return list;
        }

        /// <summary>
        /// The modules loaded into the client process, with the hash of each module file.
        /// </summary>
        /// <returns>One entry per module.</returns>
        public List<LibraryInfo> GetLoadedLibraries()
        {
            List<LibraryInfo> list = new List<LibraryInfo>();
            using (Process current = Process.GetCurrentProcess())
            {
                foreach (ProcessModule module in current.Modules)
                {
                    list.Add(new LibraryInfo(module.ModuleName, HashFile(module.FileName)));
                }
            }
            return list;
        }

        /// <summary>
        /// The lower-case hex SHA-1 of a file, kept per path and write time, or null when the file
        /// cannot be read.
        /// </summary>
        private string HashFile(string path)
        {
            if (string.IsNullOrEmpty(path))
            {
                return null;
            }
            try
            {
                string key = path + "|" + File.GetLastWriteTimeUtc(path).Ticks;
                lock (m_HashCache)
                {
                    string hash;
                    if (m_HashCache.TryGetValue(key, out hash))
                    {
                        return hash;
                    }
                }

                StringBuilder hex = new StringBuilder(40);
                using (SHA1 sha = SHA1.Create())
                using (FileStream fs = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                {
                    foreach (byte b in sha.ComputeHash(fs))
                    {
                        hex.Append(b.ToString("x2"));
                    }
                }
                lock (m_HashCache)
                {
                    m_HashCache[key] = hex.ToString();
                }
                return hex.ToString();
            }
            catch (Exception)
            {
                return null;
            }
        }
    }
}
