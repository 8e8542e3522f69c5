/*
 * Stores asset records in a case-insensitive dictionary keyed by asset ID, so "Foo" and "foo" name
 * the same entry. Lookups, adds, updates and enumeration all go straight to that dictionary, and
 * CopyTo fills another table through its four-argument Add.
 */
using System;
using System.Collections.Generic;
using TORRILOR.Util;
using System.Collections;
using System.IO;

namespace TORRILOR.Game.Assets
{
    /// <summary>
    /// Defines a basic file table that maps asset ID's to substitute URI.
    /// </summary>
    public class SimpleAssetIDTable : IAssetIDTable
    {
		private Dictionary<string, AssetRecord> m_Records;
        public SimpleAssetIDTable()
        {
			// The initial capacity of 128 only presizes the dictionary; it sets no upper limit.
			m_Records = new Dictionary<string, AssetRecord>(128, StringComparer.OrdinalIgnoreCase);
		}

		public int Count
		{
			get { return m_Records.Count; }
		}

		public bool Find(string assetID, out AssetRecord rec)
		{
			// On a miss, rec is the default struct with null strings.
			return m_Records.TryGetValue(assetID, out rec);
		}

		public bool Contains(string assetID)
		{
			return m_Records.ContainsKey(assetID);
		}

		public void Add(string assetID, AssetType type, string path, string orignalPath)
		{
			// Dictionary.Add throws ArgumentException if the ID is already present.
			m_Records.Add(assetID, new AssetRecord(assetID, type, path, orignalPath));
		}

        public void Add(string assetID, AssetType type, string path, string orignalPath, bool allowUpdate)
        {
            // Without allowUpdate a duplicate ID throws, just as in the four-argument overload. A
            // replacement also resets the cache settings and load result to the constructor
            // defaults.
            if (allowUpdate && this.Contains(assetID))
            {
                m_Records[assetID] = new AssetRecord(assetID, type, path, orignalPath);
            }
            else
            {
                m_Records.Add(assetID, new AssetRecord(assetID, type, path, orignalPath));
            }
        }

		public void Update(AssetRecord rec)
		{
			AssetRecord oldRecord;
			// Unknown IDs are ignored, so Update never adds a record.
			if(m_Records.TryGetValue(rec.AssetID, out oldRecord))
			{
				m_Records[rec.AssetID] = rec;
			}
		}

		public void Clear()
		{
			m_Records.Clear();
		}

		/// <summary>
		/// Copies this table into another.
		/// </summary>
		/// <param name="table">The destination table.</param>
		public void CopyTo(IAssetIDTable table)
		{
			foreach (string key in m_Records.Keys)
			{
				AssetRecord rec = m_Records[key];
				// Only ID, type, path and original path are carried over, so the copied records
				// get default cache option, TTL, CRC, hint, Scale and load result.
				table.Add(rec.AssetID, rec.AssetType, rec.Path, rec.OrignalPath);
			}
		}

		#region IEnumerable<AssetRecord> Members

		public IEnumerator<AssetRecord> GetEnumerator()
		{
			// Records come back in dictionary order, which does not follow the order they were
			// added.
			return m_Records.Values.GetEnumerator();
		}

		#endregion

		#region IEnumerable Members

		IEnumerator IEnumerable.GetEnumerator()
		{
			return m_Records.Values.GetEnumerator();
		}

		#endregion
	}
}
