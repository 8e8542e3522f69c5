/*
 * Persists each grid's column records under a persistent storage entry named by a fixed prefix
 * plus the caller's key, written with BinaryFormatter as one whole list. Reading returns the
 * stored list, or a fresh empty list when the key is empty, nothing is stored, or reading fails.
 * Writing replaces the whole entry, and failures are logged rather than thrown.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

using TORRILOR.IO;
using TORRILOR.Service;
using TORRILOR.Util;

namespace CommonUI.Service
{
    /// <summary>
    /// Stores the column records of the grids, one list per storage key, across runs.
    /// </summary>
    public class DataGridViewColumnService : BaseTORRILORService<DataGridViewColumnService>
    {
        /// <summary>
        /// The entry name is the prefix plus the key, e.g. key "Orders" gives
        /// "DATAGRIDVIEWCOLUMNS_Orders".
        /// </summary>
        private const string STORAGE_PREFIX = "DATAGRIDVIEWCOLUMNS_";

        /// <summary>
        /// Creates the service.
        /// </summary>
        public DataGridViewColumnService()
            : base(true)
        {
        }

        /// <summary>
        /// The stored records of the key; an empty list when none are stored.
        /// </summary>
        public List<DataGridViewColumnRecord> GetDataGridViewColumnRecords(string storageKey)
        {
            if (string.IsNullOrEmpty(storageKey))
            {
                return new List<DataGridViewColumnRecord>();
            }
            try
            {
                using (IStorageProvider provider = StorageProviderFactory.Instance.Create(STORAGE_PREFIX + storageKey, StorageProviderFactory.StorageType.Persistent))
                using (Stream stream = provider.Open())
                {
                    // A missing or zero-length stream means nothing has been stored yet, so
                    // control falls through to the empty list.
                    if (stream != null && stream.Length > 0)
                    {
                        // If the stored object is not this list type, the cast throws; the catch
                        // below logs it and an empty list is returned.
                        return (List<DataGridViewColumnRecord>)new BinaryFormatter().Deserialize(stream);
                    }
                }
            }
            catch (Exception ex)
            {
                Log.Error(ex, "Reading the grid columns of " + storageKey + " failed");
            }
            return new List<DataGridViewColumnRecord>();
        }

        /// <summary>
        /// Stores the records of the key, replacing what was stored.
        /// </summary>
        public void SetDataGridViewColumnRecords(string storageKey, List<DataGridViewColumnRecord> records)
        {
            // An empty key or null records leave the stored entry unchanged.
            if (string.IsNullOrEmpty(storageKey) || records == null)
            {
                return;
            }
            try
            {
                using (IStorageProvider provider = StorageProviderFactory.Instance.Create(STORAGE_PREFIX + storageKey, StorageProviderFactory.StorageType.Persistent))
                using (Stream stream = provider.Create())
                {
                    new BinaryFormatter().Serialize(stream, records);
                }
            }
            catch (Exception ex)
            {
                // The caller is not told of the failure, and the previous entry may or may not
                // remain.
                Log.Error(ex, "Storing the grid columns of " + storageKey + " failed");
            }
        }
    }
}
