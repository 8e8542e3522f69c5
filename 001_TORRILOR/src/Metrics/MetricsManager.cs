/*
 * Counts named metrics under a lock and sends single user actions straight to the game lobby.
 * Increment adds to a per-name counter, and every 64th call writes the whole table,
 * deflate-compressed, to persistent storage and then passes it to the lobby. LoadEvents reads that
 * same format back. While IsEnabled is false, Report and Increment return at once. The storage
 * provider is created in the constructor, and only callers from an assembly whose name contains
 * "UnitTests" can replace it.
 */
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Reflection;

using TORRILOR.IO;
using TORRILOR.Lobby;
using TORRILOR.Service;
using TORRILOR.Threading;
using TORRILOR.Util;

namespace TORRILOR.Metrics
{
    public struct TournamentRegistrationEvent : IMetricsEvent
    {
        public string Source { get; set; }
        public override string ToString()
        {
            // Builds the metric name that Report(IMetricsEvent) passes on; a Source of "Lobby"
            // gives "RegisterTournament_Lobby".
            return "RegisterTournament_" + Source;
        }
    }

    public class MetricsManager : BaseTORRILORService<MetricsManager>, IMetricsManager
    {
        /// <summary>
        /// Number of Increment calls between writes, so storage and the lobby are updated once per
        /// 64 counted events rather than on each one.
        /// </summary>
        private const int REPORTS_BEFORE_FLUSH = 64;
        private const string STORAGE_IDENTIFIER = "METRICS";

        private readonly LogChannel m_LogChannel;
        private readonly SyncLock m_Lock;
        private readonly IDictionary<string, int> m_Metrics = new Dictionary<string, int>();
        private readonly GameLobby m_Lobby;
        /// <summary>
        /// Counts Increment calls since the last flush; it is only changed in SaveData, which runs
        /// inside m_Lock.
        /// </summary>
        private int m_ReportCount;

        private IStorageProvider m_StorageProvider;
        private bool m_IsEnabled = true;

        internal MetricsManager() : base(false)
        {
            m_Lock = new SyncLock("MetricManager");
            Log.Add(m_LogChannel = new LogChannel("Metrics"));
            m_StorageProvider = StorageProviderFactory.Instance.Create(STORAGE_IDENTIFIER,
                                                                       StorageProviderFactory.StorageType.Persistent);

            m_Lobby = ServiceLocator.Get<GameLobby>();
            DebugUtil.AssertNotNull(m_StorageProvider);
        }

        public bool IsEnabled
        {
            get { return m_IsEnabled; }
            set
            {
                m_IsEnabled = value;
                m_LogChannel.Info("Metrics IsEnabled=" + value, null);
            }
        }

        public void Report(string metricName)
        {
            if (m_IsEnabled == false)
            {
                return;
            }

            try
            {
                // Lobby failures are logged and not rethrown, so an error in reporting never
                // reaches the caller.
                m_Lobby.ReportUserAction(metricName);
            }
            catch (System.Exception ex)
            {
                m_LogChannel.Error(ex, null, null);
            }
        }

        public void Report(IMetricsEvent evt)
        {
            Report(evt.ToString());
        }

        public void Increment(string metricName)
        {
            if (m_IsEnabled == false)
            {
                return;
            }

            using (m_Lock.SafeEnter())
            {
                int current;
                // The first increment of a name stores 1 and each later one adds one; three calls
                // for "x" leave 3.
                if (m_Metrics.TryGetValue(metricName, out current))
                {
                    m_Metrics[metricName] = ++current;
                }
                else
                {
                    m_Metrics[metricName] = 1;
                }

                SaveData();
            }
        }

        private void SaveData()
        {
            // The counter is incremented before the test, so the 64th call gives 64 % 64 == 0 and
            // flushes. Resetting to 0 starts the next run of 64. Because this runs under
            // Increment's lock, FlushEvents sees a stable table.
            if (++m_ReportCount%REPORTS_BEFORE_FLUSH == 0)
            {
                m_ReportCount = 0;
                FlushEvents();
            }
        }

        public void ClearAll()
        {
            // Clears the in-memory counts and the stored copy; m_ReportCount is left as it is.
            m_Metrics.Clear();
            m_StorageProvider.Delete();

            m_LogChannel.Info("Cleared all metric events from memory and disk.", null);
        }

        internal IDictionary<string, int> LoadEvents()
        {
            try
            {
                using (Stream outStream = m_StorageProvider.Open())
                {
                    using (var decompressionStream = new DeflateStream(outStream, CompressionMode.Decompress))
                    {
                        using (var reader = new BinaryReader(decompressionStream))
                        {
                            var result = new Dictionary<string, int>();
                            // Layout written by FlushEvents: an Int32 entry count, then for each
                            // entry a length-prefixed string key and an Int32 value.
                            int count = reader.ReadInt32();
                            for (int i = 0; i < count; i++)
                            {
                                string key = reader.ReadString();
                                result[key] = reader.ReadInt32();
                            }
                            return result;
                        }
                    }
                }
            }
            catch
            {
                // Any failure to open, decompress or read returns an empty map, so a missing or
                // unreadable store looks the same as no data.
                return new Dictionary<string, int>();
            }
        }

        public void FlushEvents()
        {
            try
            {
                using (Stream outStream = m_StorageProvider.Open())
                {
                    using (var compressionStream = new DeflateStream(outStream, CompressionMode.Compress))
                    {
                        using (var writer = new BinaryWriter(compressionStream))
                        {
                            // The full table is written on every flush, not only the changes. If
                            // the storage write throws, the lobby update below is skipped and the
                            // error is logged.
                            writer.Write(m_Metrics.Count);
                            foreach (KeyValuePair<string, int> pair in m_Metrics)
                            {
                                writer.Write(pair.Key);
                                writer.Write(pair.Value);
                            }
                            writer.Flush();
                        }
                    }
                }

                m_Lobby.UpdateUserMetrics(m_Metrics);
            }
            catch (System.Exception ex)
            {
                m_LogChannel.Error(ex, null, null);
            }
        }

        internal void SetStorageProvider(IStorageProvider value)
        {
            // GetCallingAssembly names the assembly of the method that called this one directly.
            if (!Assembly.GetCallingAssembly().FullName.Contains("UnitTests"))
            {
                throw new System.InvalidOperationException("This should only be invoked from unit tests.");
            }
            m_StorageProvider = value;
        }
    }
}
