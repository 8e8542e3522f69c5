using System;
using System.Collections.Generic;
using TORRILOR.Game.Assets;

namespace TORRILOR.Skinning
{
    /// <summary>
    /// A string dictionary like object which contains the list of assets required by skin upon initialization
    /// this must conatin images, sounds, skins, templates etc which are neccessory at startup
    /// </summary>
    public class AssetRecordCollection : System.Collections.Generic.Dictionary<string, AssetRecord>, IAssetIDTable
    {
        /// <summary>
        /// Further tables searched by Find when an ID is not found locally. Merge copies records
        /// rather than adding to this list.
        /// </summary>
        private List<AssetRecordCollection> m_MergedAssets;

        /// <summary>
        /// Constructor
        /// </summary>
        public AssetRecordCollection()
            : base(32, StringComparer.InvariantCultureIgnoreCase)
        {
            m_MergedAssets = new List<AssetRecordCollection>();
        }

        /// <summary>
        /// For internal use only. Stores the base path for the skin to allow for "transmarking" asset IDs
        /// between different outputs / skins.
        /// </summary>
        public string BasePath
        {
            get; set;
        }

        /// <summary>
        /// For internal use only. Stores the base path for the skin to allow for "transmarking" asset IDs
        /// between different outputs / skins.
        /// </summary>
        public string OriginalBasePath
        {
            get; set;
        }

        public AssetType DefaultAssetType
        {
            get;
            set;
        }

        /// <summary>
        /// For internal use only.
        /// </summary>
        public void FixAssetIds()
        {
            // The keys are copied first because assigning through the indexer while enumerating
            // Keys would invalidate the enumerator.
            string[] keys = new string[this.Keys.Count];
            this.Keys.CopyTo(keys, 0);
            foreach (string key in keys)
            {
                AssetRecord rec = this[key];
                rec.AssetID = key;
                // After this loop each record's AssetID equals its dictionary key, in the key's
                // stored case.
                this[key] = rec;
            }
        }

        /// <summary>
        /// Looks in this table first, then in each merged table in order, recursively. The first
        /// match wins.
        /// </summary>
        public bool Find(string assetID, out AssetRecord rec)
        {
            if (this.TryGetValue(assetID, out rec))
            {
                return true;
            }

            foreach (AssetRecordCollection coll in m_MergedAssets)
            {
                if (coll.Find(assetID, out rec))
                {
                    return true;
                }
            }

            return false;
        }

        public bool Contains(string assetID)
        {
            AssetRecord record;
            return Find(assetID, out record);
        }

        public void Add(string assetID, AssetType type, string path, string orignalPath)
        {
            this.Add(assetID, type, path, orignalPath, true);
        }

        /// <summary>
        /// When allowUpdate is false, a duplicate ID throws an InvalidOperationException with an
        /// empty message. Otherwise the existing record is replaced.
        /// </summary>
        public void Add(string assetID, AssetType type, string path, string orignalPath, bool allowUpdate)
        {
            AssetRecord rec;
            if (this.TryGetValue(assetID, out rec))
            {
                if (allowUpdate)
                {
                    this[assetID] = new AssetRecord(assetID, type, path, orignalPath);
                }
                else
                {
                    throw new InvalidOperationException(string.Empty);
                }
            }
            else
            {
                this.Add(assetID, new AssetRecord(assetID, type, path, orignalPath));
            }
        }

        /// <summary>
        /// A record whose ID is not present is ignored, not added.
        /// </summary>
        public void Update(AssetRecord rec)
        {
            AssetRecord dummy;
            if (TryGetValue(rec.AssetID, out dummy))
            {
                this[rec.AssetID] = rec;
            }
        }

        public void CopyTo(IAssetIDTable table)
        {

            string[] keys = new string[this.Keys.Count];
            this.Keys.CopyTo(keys, 0);
            foreach (string key in keys)
            {
                AssetRecord rec = this[key];
                // The record's own AssetID is used, not the dictionary key, so call FixAssetIds
                // first if the two may differ.
                table.Add(rec.AssetID, rec.AssetType, rec.Path, rec.OrignalPath);
            }
        }

        /// <summary>
        /// Adds items from the given collection throwing an exception if a duplicate is found. For internal use only.
        /// </summary>
        /// <param name="collection"></param>
        public void Merge(AssetRecordCollection collection)
        {
            Merge(collection, false);
        }

        /// <summary>
        /// Adds items from the given collection; duplicates are skipped if ignoreDuplicates is set, otherwise an exception is thrown. For internal use only.
        /// </summary>
        /// <param name="collection"></param>
        /// <param name="ignoreDuplicates"></param>
        public void Merge(AssetRecordCollection collection, bool ignoreDuplicates)
        {
            foreach (AssetRecord rec in collection.Values)
            {
                if (ContainsKey(rec.AssetID))
                {
                    if (ignoreDuplicates == false)
                    {
                        throw new InvalidOperationException("duplicate asset found while merging");
                    }
                }
                else
                {
                    Add(rec.AssetID, rec.AssetType, rec.Path, rec.OrignalPath, true);
                }
            }
        }

        /// <summary>
        /// Enumerating as IAssetIDTable gives records only; the dictionary's own enumerator still
        /// gives key/value pairs.
        /// </summary>
        System.Collections.Generic.IEnumerator<AssetRecord> System.Collections.Generic.IEnumerable<AssetRecord>.GetEnumerator()
        {
            return this.Values.GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return this.Values.GetEnumerator();
        }
    }
}
