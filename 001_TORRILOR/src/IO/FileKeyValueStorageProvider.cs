namespace TORRILOR.IO
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Runtime.Serialization.Formatters.Binary;
    using System.Threading;
    using TORRILOR.Util.Patterns;

    /// <summary>
    /// A key-value store held in memory and, when it has a file, loaded from it at creation and
    /// written back (binary-serialized, so values must be serializable) by Flush and by the last
    /// Dispose. A file that cannot be read gives an empty store. Setting a key to null removes it.
    /// </summary>
    /// <remarks>
    /// The store is reference counted: AddRef hands out one more reference, and each Dispose gives
    /// one back; the last one flushes it.
    /// </remarks>
    internal sealed class FileKeyValueStorageProvider : RefCountedDisposableBase, IKeyValueStorageProvider
    {
        private readonly object m_Sync = new object();
        private readonly Dictionary<string, object> m_Values;
        private readonly string m_FilePath;
        private bool m_bDirty;
        private readonly HashSet<string> m_Changed = new HashSet<string>();

        /// <summary>
        /// Creates the store.
        /// </summary>
        /// <param name="filePath">The file of the store, or null for a store in memory only.</param>
        public FileKeyValueStorageProvider(string filePath)
        {
            m_FilePath = filePath;
            m_Values = Load(filePath) ?? new Dictionary<string, object>();
        }

        /// <summary>
        /// A copy of the keys.
        /// </summary>
        public IList<string> Keys
        {
            get
            {
                lock (m_Sync)
                {
                    return new List<string>(m_Values.Keys);
                }
            }
        }

        /// <summary>
        /// The value of the key, or null.
        /// </summary>
        /// <param name="key">The key.</param>
        public object Get(string key)
        {
            lock (m_Sync)
            {
                object value;
                return m_Values.TryGetValue(key, out value) ? value : null;
            }
        }

        /// <summary>
        /// Sets the value of the key; null removes the key.
        /// </summary>
        /// <param name="key">The key.</param>
        /// <param name="val">The value.</param>
        public void Set(string key, object val)
        {
            lock (m_Sync)
            {
                m_Changed.Add(key);
                if (val == null)
                {
                    m_bDirty |= m_Values.Remove(key);
                }
                else
                {
                    m_Values[key] = val;
                    m_bDirty = true;
                }
            }
        }

        /// <summary>
        /// Removes the key.
        /// </summary>
        /// <param name="key">The key.</param>
        /// <returns>False if the key was not there.</returns>
        public bool Remove(string key)
        {
            lock (m_Sync)
            {
                m_Changed.Add(key);
                bool removed = m_Values.Remove(key);
                m_bDirty |= removed;
                return removed;
            }
        }

        /// <summary>
        /// Removes every key.
        /// </summary>
        public void RemoveAll()
        {
            lock (m_Sync)
            {
                m_bDirty |= m_Values.Count > 0;
                m_Changed.UnionWith(m_Values.Keys);
                m_Values.Clear();
            }
        }

        /// <summary>
        /// Writes the store to its file if it changed since the last write. What another store (the
        /// notifier's) wrote to the file since then is kept, except under the keys this one changed.
        /// </summary>
        public void Flush()
        {
            lock (m_Sync)
            {
                if (m_FilePath == null || !m_bDirty)
                {
                    return;
                }

                Dictionary<string, object> stored = Load(m_FilePath);
                if (stored != null)
                {
                    foreach (var pair in stored)
                    {
                        if (!m_Changed.Contains(pair.Key))
                        {
                            m_Values[pair.Key] = pair.Value;
                        }
                    }
                }
                m_Changed.Clear();

                Directory.CreateDirectory(Path.GetDirectoryName(m_FilePath));
                string tempPath = m_FilePath + ".new";
                using (var stream = new FileStream(tempPath, FileMode.Create, FileAccess.Write))
                {
                    new BinaryFormatter().Serialize(stream, m_Values);
                }
                if (File.Exists(m_FilePath))
                {
                    File.Delete(m_FilePath);
                }
                File.Move(tempPath, m_FilePath);
                m_bDirty = false;
            }
        }

        /// <summary>
        /// Sets every pair of this store in the target.
        /// </summary>
        /// <param name="target">The store to copy to.</param>
        public void CopyTo(IKeyValueStorageProvider target)
        {
            if (target == null)
            {
                throw new ArgumentNullException("target");
            }

            KeyValuePair<string, object>[] pairs;
            lock (m_Sync)
            {
                pairs = new KeyValuePair<string, object>[m_Values.Count];
                ((ICollection<KeyValuePair<string, object>>)m_Values).CopyTo(pairs, 0);
            }
            foreach (var pair in pairs)
            {
                target.Set(pair.Key, pair.Value);
            }
        }

        /// <summary>
        /// Writes the store to its file when the last reference is given back.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            try
            {
                Flush();
            }
            catch (IOException)
            {
                // The store could not be written; it is dropped with its changes.
            }
            catch (UnauthorizedAccessException)
            {
            }
        }

        private static Dictionary<string, object> Load(string filePath)
        {
            if (filePath == null || !File.Exists(filePath))
            {
                return null;
            }

            try
            {
                using (var stream = new FileStream(filePath, FileMode.Open, FileAccess.Read, FileShare.Read))
                {
                    return new BinaryFormatter().Deserialize(stream) as Dictionary<string, object>;
                }
            }
            catch (Exception)
            {
                // An unreadable file starts an empty store, which the next Flush writes over.
                return null;
            }
        }
    }
}
