using System;
using System.Collections.Generic;
using System.Globalization;
using TORRILOR.Net;

namespace TORRILOR.Model
{
    /// <summary>
    /// Session details for rejoining a game, plus extra keyed values whose keys ignore case.
    /// </summary>
    public class GameActiveRecord
    {
        private SessionID m_SessionID;

        private HostAndPort m_HostInfo;

        private Dictionary<string, string> m_AdditionalValues;

        public GameActiveRecord()
        {
            m_SessionID = SessionID.Empty;
            m_HostInfo = HostAndPort.Empty;
            m_AdditionalValues = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        }

        /// <summary>
        /// The Session ID used to reconnect to a game or undefined if none is available.
        /// </summary>
        public SessionID SessionID
        {
            get { return m_SessionID; }
            internal set { m_SessionID = value; }
        }

        /// <summary>
        /// Contains the host and port of the server to use when using the provided SessionID.
        /// Will be undefined if none is available.
        /// </summary>
        public HostAndPort HostInfo
        {
            get { return m_HostInfo; }
            internal set { m_HostInfo = value; }
        }

        /// <summary>
        /// Gets a value from the game active that are not part of the default structure
        /// </summary>
        /// <typeparam name="T">Type of the return value</typeparam>
        /// <param name="key">key to identify the additional value</param>
        /// <param name="defaultValue">default value to return in case if the additional value is not set or there is a convertion error</param>
        /// <returns></returns>
        public T GetValue<T>(string key, T defaultValue)
        {
            // Every access to the extra values goes through a lock on the dictionary, so reads and
            // updates from different threads do not interleave.
            lock (m_AdditionalValues)
            {
                if (!m_AdditionalValues.ContainsKey(key))
                {
                    return defaultValue;
                }

                object value = m_AdditionalValues[key];

                try
                {
                    return (T)Convert.ChangeType(value, typeof(T), CultureInfo.InvariantCulture);
                }
                catch (Exception)
                {
                    return defaultValue;
                }
            }
        }

        internal void ClearValues()
        {
            lock (m_AdditionalValues)
            {
                m_AdditionalValues.Clear();
            }
        }

        /// <summary>
        /// Merges the given values in; keys already present are overwritten and keys that are not
        /// given are kept.
        /// </summary>
        internal void UpdateValues(Dictionary<string, string> values)
        {
            lock (m_AdditionalValues)
            {
                foreach (var key in values.Keys)
                {
                    if (!m_AdditionalValues.ContainsKey(key))
                    {
                        m_AdditionalValues.Add(key, values[key]);
                    }
                    else
                    {
                        m_AdditionalValues[key] = values[key];
                    }
                }
            }
        }

        internal void UpdateValues(IEnumerable<KeyValuePair<string, string>> values)
        {
            lock (m_AdditionalValues)
            {
                foreach (var item in values)
                {
                    if (!m_AdditionalValues.ContainsKey(item.Key))
                    {
                        m_AdditionalValues.Add(item.Key, item.Value);
                    }
                    else
                    {
                        m_AdditionalValues[item.Key] = item.Value;
                    }
                }
            }
        }

        public override string ToString()
        {
            return String.Format("GameActiveRecord (SessionID: {0}) (Host: {1})", m_SessionID, m_HostInfo);
        }
    }
}
