namespace TORRILOR.IO
{
    using System;
    using System.IO;
    using System.Reflection;

    /// <summary>
    /// A storage item kept as one file. Open opens it (creating an empty one if missing), Create
    /// empties it, and Changed reports changes made to the file from outside. In appending mode
    /// (hand history) Create(item) appends to a file named after the item and the day instead.
    /// </summary>
    internal sealed class FileStorageProvider : IStorageProvider
    {
        private readonly object m_Sync = new object();
        private readonly string m_Folder;
        private readonly string m_FileName;
        private readonly bool m_bAppendPerItem;
        private EventHandler m_Changed;
        private FileSystemWatcher m_Watcher;

        /// <summary>
        /// Creates the provider of the file.
        /// </summary>
        /// <param name="folder">The folder of the file.</param>
        /// <param name="fileName">The file name.</param>
        /// <param name="appendPerItem">True for appending mode.</param>
        public FileStorageProvider(string folder, string fileName, bool appendPerItem)
        {
            m_Folder = folder;
            m_FileName = fileName;
            m_bAppendPerItem = appendPerItem;
        }

        /// <summary>
        /// Raised (on a pool thread) when the file is changed, created, renamed or deleted.
        /// </summary>
        public event EventHandler Changed
        {
            add
            {
                lock (m_Sync)
                {
                    m_Changed += value;
                    if (m_Watcher == null)
                    {
                        m_Watcher = new FileSystemWatcher(m_Folder, m_FileName);
                        m_Watcher.Changed += OnFileChanged;
                        m_Watcher.Created += OnFileChanged;
                        m_Watcher.Deleted += OnFileChanged;
                        m_Watcher.Renamed += OnFileChanged;
                        m_Watcher.EnableRaisingEvents = true;
                    }
                }
            }
            remove
            {
                lock (m_Sync)
                {
                    m_Changed -= value;
                }
            }
        }

        private string FilePath
        {
            get { return Path.Combine(m_Folder, m_FileName); }
        }

        /// <summary>
        /// Creates the file anew, empty, and returns it open for reading and writing. In appending
        /// mode the first optional item names the file, which is opened for appending.
        /// </summary>
        /// <param name="optional">In appending mode, the item (such as a table header) the file is for.</param>
        public Stream Create(params object[] optional)
        {
            Directory.CreateDirectory(m_Folder);
            if (m_bAppendPerItem)
            {
                return new FileStream(ItemFilePath(optional), FileMode.Append, FileAccess.Write, FileShare.Read);
            }
            return new FileStream(FilePath, FileMode.Create, FileAccess.ReadWrite, FileShare.Read);
        }

        /// <summary>
        /// Opens the file for reading and writing at its start; a missing file is created empty.
        /// </summary>
        public Stream Open()
        {
            Directory.CreateDirectory(m_Folder);
            return new FileStream(FilePath, FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.Read);
        }

        /// <summary>
        /// Deletes the file if it is there.
        /// </summary>
        public void Delete()
        {
            if (File.Exists(FilePath))
            {
                File.Delete(FilePath);
            }
        }

        /// <summary>
        /// Stops watching the file.
        /// </summary>
        public void Dispose()
        {
            lock (m_Sync)
            {
                m_Changed = null;
                if (m_Watcher != null)
                {
                    m_Watcher.Dispose();
                    m_Watcher = null;
                }
            }
        }

        private string ItemFilePath(object[] optional)
        {
            string name = Path.GetFileNameWithoutExtension(m_FileName);
            object item = optional != null && optional.Length > 0 ? optional[0] : null;
            if (item != null)
            {
                // A header names the file by its Title; anything else by its text.
                PropertyInfo title = item is string ? null : item.GetType().GetProperty("Title", typeof(string));
                string itemName = title != null ? (string)title.GetValue(item, null) : item.ToString();
                if (!string.IsNullOrEmpty(itemName))
                {
                    name += " - " + itemName;
                }
            }
            name += " - " + DateTime.Now.ToString("yyyy-MM-dd");
            return Path.Combine(m_Folder, StorageProviderFactory.SafeFileName(name) + ".txt");
        }

        private void OnFileChanged(object sender, FileSystemEventArgs e)
        {
            EventHandler handler = m_Changed;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }
    }
}
