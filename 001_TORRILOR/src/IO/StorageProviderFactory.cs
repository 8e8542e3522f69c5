namespace TORRILOR.IO
{
    using System;
    using System.IO;
    using TORRILOR.Util;

    /// <summary>
    /// Hands out storage by key: single items (IStorageProvider) and key-value stores
    /// (IKeyValueStorageProvider), kept as files in the folders of FileFolderUtil.
    /// </summary>
    public sealed class StorageProviderFactory
    {
        /// <summary>
        /// Where a storage item lives.
        /// </summary>
        public enum StorageType
        {
            /// <summary>Kept across runs, in the application data folder of the skin.</summary>
            Persistent,
            /// <summary>Kept for this run only: items in the temp folder; key-value stores in memory.</summary>
            Temp,
            /// <summary>Hand history text files, in the folder chosen in the options, else the default hand history folder; Create(header) appends to the file of that table and day.</summary>
            HandHistory,
            /// <summary>A plain file named by the key, in the application data folder of the skin.</summary>
            FileSystem
        }

        private static readonly StorageProviderFactory s_Instance = new StorageProviderFactory();

        private StorageProviderFactory()
        {
        }

        /// <summary>
        /// The one factory.
        /// </summary>
        public static StorageProviderFactory Instance
        {
            get { return s_Instance; }
        }

        /// <summary>
        /// Gets the persistent storage item of the key.
        /// </summary>
        /// <param name="key">The storage key.</param>
        public IStorageProvider Create(string key)
        {
            return Create(key, StorageType.Persistent);
        }

        /// <summary>
        /// Gets the storage item of the key in the given kind of storage.
        /// </summary>
        /// <param name="key">The storage key.</param>
        /// <param name="type">The kind of storage.</param>
        public IStorageProvider Create(string key, StorageType type)
        {
            CheckKey(key);
            switch (type)
            {
                case StorageType.HandHistory:
                    return new FileStorageProvider(GetFolder(type), SafeFileName(key), true);
                case StorageType.FileSystem:
                    return new FileStorageProvider(GetFolder(type), SafeFileName(key), false);
                case StorageType.Temp:
                    return new FileStorageProvider(GetFolder(type), SafeFileName(key) + ".tmp", false);
                default:
                    return new FileStorageProvider(GetFolder(type), SafeFileName(key) + ".dat", false);
            }
        }

        /// <summary>
        /// Gets the key-value store of the key in the given kind of storage. A Temp store lives in
        /// memory only; the others are loaded from their file and written back by Flush and
        /// Dispose.
        /// </summary>
        /// <param name="key">The storage key.</param>
        /// <param name="type">The kind of storage.</param>
        public IKeyValueStorageProvider CreateKeyValue(string key, StorageType type)
        {
            CheckKey(key);
            if (type == StorageType.Temp)
            {
                return new FileKeyValueStorageProvider(null);
            }
            return new FileKeyValueStorageProvider(Path.Combine(GetFolder(type), SafeFileName(key) + ".kv"));
        }

        /// <summary>
        /// The folder of the kind of storage (FileFolderUtil's, or the hand history folder the options name), created if missing.
        /// </summary>
        /// <param name="type">The kind of storage.</param>
        internal static string GetFolder(StorageType type)
        {
            string folder;
            switch (type)
            {
                case StorageType.Temp:
                    folder = FileFolderUtil.GetTemporyFileDirectory();
                    break;
                case StorageType.HandHistory:
                    folder = TORRILOR.Service.ServiceLocator.Get<TORRILOR.Game.Common.GameOptionsManager>().CreateProfile<TORRILOR.Game.Poker.PokerGameOptions>().HandHistroy_DestinationFolder;
                    if (string.IsNullOrEmpty(folder))
                    {
                        folder = FileFolderUtil.GetDefaultHandHistoryDirectory();
                    }
                    break;
                default:
                    folder = FileFolderUtil.GetApplicationDataDirectory();
                    break;
            }
            Directory.CreateDirectory(folder);
            return folder;
        }

        /// <summary>
        /// Turns text into a file name by replacing the characters a file name cannot hold.
        /// </summary>
        /// <param name="text">The text.</param>
        internal static string SafeFileName(string text)
        {
            foreach (char c in Path.GetInvalidFileNameChars())
            {
                text = text.Replace(c, '_');
            }
            return text;
        }

        private static void CheckKey(string key)
        {
            if (string.IsNullOrEmpty(key))
            {
                throw new ArgumentException("A storage key is required.", "key");
            }
        }
    }
}
