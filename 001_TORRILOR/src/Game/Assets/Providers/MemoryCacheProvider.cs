/*
 * Keeps assets in memory by ID in two maps. A weak map lets unused assets be garbage collected,
 * while a strong map pins assets added with Session lifetime until Clear or Remove. Request checks
 * pinned assets first, then the weak map, pruning entries whose target is gone or disposing. Add
 * accepts only MemoryOnly and Unspecified. Both maps are guarded by m_Lock.
 */
namespace TORRILOR.Game.Assets.Providers {
	using System;
	using System.Collections.Generic;
	using TORRILOR.Util;
	using TORRILOR.Util.Patterns;
	using TORRILOR.Threading;

	/// <summary>
	/// An asset manager source that maintains a cache of the asset instances
	/// in memory. 
	/// </summary>
	internal class MemoryCacheProvider : DisposableBase, IAssetProvider, IAssetStorage {
		private SyncLock m_Lock;

		private Dictionary<String, WeakReference> m_Cache;

		private Dictionary<String, Asset> m_PinnedAssets;

		/// <summary>
		/// Constructs a new instance
		/// </summary>
		public MemoryCacheProvider() {
			m_Lock = new SyncLock(typeof(MemoryCacheProvider).Name);

			m_Cache = new Dictionary<string, WeakReference>(StringComparer.OrdinalIgnoreCase);
			// Unlike m_Cache, this map compares IDs case-sensitively.
			m_PinnedAssets = new Dictionary<string, Asset>();
		}

		/// <see cref="DisposableBase.Dispose"/>
		protected override void Dispose(bool disposing) {
			// Dispose disposes every cached asset that is still alive, rather than only dropping
			// the references.
			foreach (var key in m_Cache.Keys) {
				var asset = m_Cache[key].Target as Asset;
				if (asset != null) {
					DisposableBase.SafeDispose(ref asset);
				}
			}
			m_Cache.Clear();
			m_PinnedAssets.Clear();

			base.Dispose(disposing);
		}

		/// <see cref="IAssetProvider.SupportsAssetPath"/>
		public Boolean SupportsAssetPath(AssetRecord assetRec, CacheOptions cacheOption) {
			if (cacheOption == CacheOptions.Never) {
				return false;
			}
			// Support is decided by a real lookup, which also prunes dead entries for this ID.
			return this.Request(assetRec) != null;
		}

		/// <see cref="IAssetProvider.Request"/>
		public Asset Request(AssetRecord assetRec) {
			Asset retVal = null;
			using (m_Lock.SafeEnter()) {
				if (m_PinnedAssets.TryGetValue(assetRec.AssetID, out retVal)) {
					return retVal;
				}

				WeakReference wr = null;
				if (m_Cache.TryGetValue(assetRec.AssetID, out wr)) {
					retVal = wr.Target as Asset;
					// Collected or disposing targets are removed here so later lookups miss
					// quickly.
					if (retVal == null || retVal.IsDisposingOrDisposed) {
						m_Cache.Remove(assetRec.AssetID);
						retVal = null;
					}
				}
			}

			return retVal;
		}

		/// <see cref="IAssetStorage.Add"/>
		public Boolean Add(Asset asset, CacheOptions cacheOption, CacheTimeToLive cacheTTL) {
			DebugUtil.AssertNotNull(asset);

			switch (cacheOption) {
				case CacheOptions.MemoryOnly:
				case CacheOptions.Unspecified:
					using (m_Lock.SafeEnter()) {
						/* cache the asset */
						WeakReference cacheRef = null;
						if (m_Cache.TryGetValue(asset.ID, out cacheRef)) {
							// Retargeting the existing weak reference keeps one entry per ID:
							// adding a newer instance for the same ID replaces the old target.
							cacheRef.Target = asset;
						} else {
							m_Cache.Add(asset.ID, new WeakReference(asset));
						}

						/* pin the asset */
						if (cacheTTL == CacheTimeToLive.Session) {
							if (!m_PinnedAssets.ContainsKey(asset.ID)) {
								m_PinnedAssets.Add(asset.ID, asset);
							} else {
								m_PinnedAssets[asset.ID] = asset;
							}
						}
					}
					return true;
			}
			
			return false;
		}

		/// <summary>
		/// Clear all cached assets
		/// </summary>
		public void Clear() {
			using (m_Lock.SafeEnter()) {
				m_Cache.Clear();
				m_PinnedAssets.Clear();
			}
		}


		/// <summary>
		/// Clear a specific asset
		/// </summary>
		/// <param name="assetID">asset to remove from cache</param>
		public void Remove(String assetID) {
			DebugUtil.AssertNotNullOrEmpty(assetID);
			using (m_Lock.SafeEnter()) {
				m_Cache.Remove(assetID);
				m_PinnedAssets.Remove(assetID);
			}
		}
	}
}
