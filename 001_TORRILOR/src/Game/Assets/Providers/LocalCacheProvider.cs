/*
 * Persists asset bytes as uniquely named .store files in the application data cache directory. For
 * each asset ID it keeps a record of creation time, expiry, CRC and file path in a persistent
 * key-value store. Add writes the file first and then the record. Request looks up the record,
 * drops the record and its file if invalid, and otherwise reads the file back through
 * AssetFactory. Every record access runs under m_Lock, with a reference taken on the shared
 * storage for each use. Expired entries are purged once at construction.
 */
namespace TORRILOR.Game.Assets.Providers {
	using System;
	using System.Collections.Generic;
	using System.IO;
	using TORRILOR.Threading;
	using TORRILOR.Util;
	using TORRILOR.Util.Patterns;
    using TORRILOR.IO;

	/// <summary>
	/// An asset provider that stores assets locally in the users' application local data
	/// folder. This allows the asset to be stored between game executions.
	/// </summary>
	internal class LocalCacheProvider : DisposableBase, IAssetProvider, IAssetStorage {

		/// <summary>
		/// Prefix of the storage key; the application's storage key is appended, so each
		/// application gets its own store.
		/// </summary>
		public const String LOCAL_ASSET_STORAGE_KEY = "LocalAssets";

		#region StoredAsset class
		/* just a record to store asset information that is serializable across */
		[Serializable()]
		private class StoredAsset {
			public DateTime CreatedAt { get; set; }
			public DateTime ExpireAt { get; set; }
			/// <summary>
			/// Add leaves this at its default of 0, and every IsValid call in this class passes 0,
			/// which skips the CRC comparison.
			/// </summary>
			public UInt32 CRC { get; set; }
			public String FilePath { get; set; }

			public StoredAsset() {
				
			}
		}
		#endregion

		#region Fields
		private AssetManager m_Manager;
		private IKeyValueStorageProvider m_Storage;
		private SyncLock m_Lock;
		#endregion

		#region Constructor
		/// <summary>
		/// Constructs a new instance using the specific asset manager
		/// </summary>
		/// <param name="manager">target asset manager</param>
		public LocalCacheProvider(AssetManager manager) {
			DebugUtil.AssertNotNull(manager);
			
			m_Manager = manager;
			m_Lock = new SyncLock(typeof(LocalCacheProvider).Name);
			m_Storage = StorageProviderFactory.Instance.CreateKeyValue(LOCAL_ASSET_STORAGE_KEY + TORRILORApplication.Current.StorageKey, StorageProviderFactory.StorageType.Persistent);
			DebugUtil.Assert(m_Storage is RefCountedDisposableBase, "expected a ref counted disposable instance");

			// Purging at startup removes records, and their files, whose expiry passed since an
			// earlier run.
			this.ClearExpired();
		}
		#endregion

		#region DisposableBase overrides
		/// <see cref="DisposableBase.Dispose"/>
		protected override void Dispose(bool disposing) {
			if (m_Storage != null) {
				m_Storage.Dispose();
				m_Storage = null;
			}
			base.Dispose(disposing);
		}
		#endregion

		#region IAssetProvider implementation
		/// <see cref="IAssetProvider.SupportsAssetPath"/>
		public Boolean SupportsAssetPath(AssetRecord assetRec, CacheOptions cacheOption) {
			CheckNotDisposed();
			// Only Always and Unspecified can be served from disk; any other option reports no
			// support.
			if ((cacheOption != CacheOptions.Always) &&
				(cacheOption != CacheOptions.Unspecified)) {
				return false;
			}

			using (m_Lock.SafeEnter()) {
				using (var storage = GetStorage()) {
					var record = storage.Get(assetRec.AssetID) as StoredAsset;

					return IsValid(record, 0);
				}
			}
		}

		/// <see cref="IAssetProvider.Request"/>
		public Asset Request(AssetRecord assetRec) {
			CheckNotDisposed();

			String path = string.Empty;

			using (m_Lock.SafeEnter()) {
				using (var storage = GetStorage()) {
					var record = storage.Get(assetRec.AssetID) as StoredAsset;

					// An invalid record (missing, file gone, or expired) is removed together with
					// its file, so the next lookup finds nothing. A failed file delete is logged
					// and the record is still cleared.
					if (!IsValid(record, 0)) {
						if ((record != null) &&
							File.Exists(record.FilePath)) {
							try {
								File.Delete(record.FilePath);
							} catch (Exception ex) {
								Log.Error(ex, "Failed to delete local stored asset");
							}
						}
						storage.Set(assetRec.AssetID, null);
						return null;
					}
					path = record.FilePath;
				}
			}

			if (String.IsNullOrEmpty(path)) {
				return null;
			}
			// The file is read outside the lock so a slow read does not block other cache calls.
			// If reading or asset creation fails, the record is dropped and the exception
			// rethrown, so the next request will not retry the bad entry.
			try {
				var ms = FileFolderUtil.ReadFromFile(path);
				return AssetFactory.Create(assetRec, ms, m_Manager);
			} catch (Exception) {
				using (m_Lock.SafeEnter()) {
					using (var storage = GetStorage()) {
						storage.Set(assetRec.AssetID, null);
					}
				}

				throw;
			}
		}

		/// <see cref="IAssetStorage.Add"/>
		public Boolean Add(Asset asset, CacheOptions cacheOption, CacheTimeToLive cacheTTL) {
			this.CheckNotDisposed();
			DebugUtil.AssertNotNull(asset);

			// Zero and Session lifetimes are never written to disk, so nothing with those
			// lifetimes outlives the process.
			if ((cacheTTL == CacheTimeToLive.Zero) ||
				(cacheTTL == CacheTimeToLive.Session)) {
				return false;
			}
			if ((cacheOption != CacheOptions.Always) &&
				(cacheOption != CacheOptions.Unspecified)) {
				return false;
			}

			// An asset without a readable source cannot be written, so Add returns false.
			if ((asset.Source != null) &&
				asset.Source.CanRead) {
				/* construct the record to dump to disk */
				var record = new StoredAsset();
				record.CreatedAt = DateTime.Now;
				record.ExpireAt = record.CreatedAt + AsTimeSpan(cacheTTL);
				// Example: a GUID formatted with "n" is 32 hex digits with no dashes, giving
				// <cache dir>/<32 hex>.store.
				record.FilePath = Path.Combine(FileFolderUtil.GetApplicationDataCacheDirectory(), Guid.NewGuid().ToString("n") + ".store");
				/* try a few unique names if there was a collision */
				record.FilePath = FileFolderUtil.GetUniqueFileName(record.FilePath);
				// The source is passed through EnsureAtStart before the write, so the write starts
				// from the beginning of the stream rather than wherever earlier readers left it.
				FileFolderUtil.WriteToFile(record.FilePath, StreamUtil.EnsureAtStart(asset.Source));

				DebugUtil.Assert(IsValid(record, 0), "expected stored asset to be valid");

				// The file is written before the record is stored, so a stored record never points
				// at a file not yet written. Flush persists the change immediately.
				using (m_Lock.SafeEnter()) {
					using (var storage = GetStorage()) {
						storage.Set(asset.ID, record);
						storage.Flush();
					}
				}

				return true;
			}

			return false;
		}

		/// <summary>
		/// Maps a lifetime choice to a duration. For example, OneMonth is 30 days and Unspecified
		/// falls back to five minutes. Any value not listed yields zero, so the record is already
		/// expired when stored.
		/// </summary>
		private TimeSpan AsTimeSpan(CacheTimeToLive ttl) {
			switch (ttl) {
				case CacheTimeToLive.OneMinute:
					return TimeSpan.FromMinutes(1);
				case CacheTimeToLive.FiveMinutes:
					return TimeSpan.FromMinutes(5);
				case CacheTimeToLive.TenMinutes:
					return TimeSpan.FromMinutes(10);
				case CacheTimeToLive.ThirtyMinutes:
					return TimeSpan.FromMinutes(30);
				case CacheTimeToLive.OneHour:
					return TimeSpan.FromHours(1);
				case CacheTimeToLive.SixHours:
					return TimeSpan.FromHours(6);
				case CacheTimeToLive.OneDay:
					return TimeSpan.FromDays(1);
				case CacheTimeToLive.OneWeek:
					return TimeSpan.FromDays(7);
				case CacheTimeToLive.OneMonth:
					return TimeSpan.FromDays(30);
				case CacheTimeToLive.Unspecified:
					return TimeSpan.FromMinutes(5);
				case CacheTimeToLive.Forever:
					// CreatedAt is taken just before this call, so CreatedAt plus (MaxValue minus
					// Now) is at most DateTime.MaxValue and the addition cannot overflow.
					return DateTime.MaxValue - DateTime.Now;
				default:
					return TimeSpan.FromDays(0);
			}
		}
		#endregion

		/// <summary>
		/// Valid means the record exists, its file is on disk, the CRC matches or crc is 0, and
		/// ExpireAt is still in the future.
		/// </summary>
		private Boolean IsValid(StoredAsset store, UInt32 crc) {
			if ((store != null) &&
				File.Exists(store.FilePath)) {
				if ((crc == 0) || (store.CRC == crc)) {
					/* check the time to live */
					return store.ExpireAt > DateTime.Now;
				}
			}

			return false;
		}

		/// <summary>
		/// Removes every record, then deletes every .store file in the cache directory; a failed
		/// delete is logged and the loop moves on.
		/// </summary>
		private void Clear() {
			using (m_Lock.SafeEnter()) {
				using (var storage = GetStorage()) {
					storage.RemoveAll();
					storage.Flush();
				}
				/* clear the cache folder */
				var path = FileFolderUtil.GetApplicationDataCacheDirectory();
				if (!Directory.Exists(path)) {
					return;
				}
				var storeRecords = Directory.GetFiles(path, "*.store");
				if ((storeRecords == null) || (storeRecords.Length == 0)) {
					return;
				}

				foreach (var rec in storeRecords) {
					try {
						File.Delete(rec);
					} catch (Exception ex) {
						Log.Error(ex, "Failed to delete local stored asset");
					}
				}
			}
		}

		private void ClearExpired() {
			using (m_Lock.SafeEnter()) {
				using (var storage = GetStorage()) {
					try {
						// The keys are copied into a list first because entries are removed while
						// iterating.
						foreach (var key in new List<String>(storage.Keys)) {
							var asset = storage.Get(key) as StoredAsset;
							if (!IsValid(asset, 0)) {
								storage.Remove(key);
								try {
									if ((asset != null) &&
										!String.IsNullOrEmpty(asset.FilePath) &&
										File.Exists(asset.FilePath)) {
										File.Delete(asset.FilePath);
									}
								} catch (Exception ex) {
									Log.Error(ex, "Failed to delete local stored asset");
								}
							}
						}
					} finally {
						// Flush runs in finally so that removals made before an exception are
						// still persisted.
						storage.Flush();
					}
				}
			}
		}

		/// <summary>
		/// Adds a reference to the shared storage on each call; every caller wraps the result in
		/// using, pairing each AddRef with a Dispose.
		/// </summary>
		private IKeyValueStorageProvider GetStorage() {
			DebugUtil.AssertNotNull(m_Storage);
			(m_Storage as RefCountedDisposableBase).AddRef();

			return m_Storage;
		}
	}
}
