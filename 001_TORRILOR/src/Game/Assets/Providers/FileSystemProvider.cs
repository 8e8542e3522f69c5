namespace TORRILOR.Game.Assets.Providers {
	using System;
	using System.Collections.Generic;
	using System.IO;
	using TORRILOR.Util;
	using TORRILOR.Util.Patterns;
	using TORRILOR.Threading;

	/// <summary>
	/// A base class for a file / directory based asset source. This class can
	/// monitor changs to file assets and automatically update assets.
	/// </summary>
	internal class FileSystemProvider : DisposableBase, IAssetProvider {
		#region WatchRecord class

		/// <summary>
		/// Base class for watch records on a file. Maintains the file system watcher
		/// and the list of assets.
		/// </summary>
		protected class WatchRecord : DisposableBase {
			public FileSystemWatcher Watcher;
			public List<WeakReference> Assets;
			private String m_Path;

			/// <summary>
			/// Constructs a new instance on a specific path
			/// </summary>
			/// <param name="path">file path to use</param>
			public WatchRecord(String path) {
				DebugUtil.AssertNotNullOrEmpty(path);
				m_Path = path;
				Assets = new List<WeakReference>();
				Watcher = new FileSystemWatcher();
				Watcher.Path = Path.GetDirectoryName(path);
				// The watcher covers one file, filtered by name within its directory.
				Watcher.NotifyFilter = NotifyFilters.LastWrite | NotifyFilters.CreationTime;
				Watcher.Filter = Path.GetFileName(path);
				Watcher.Changed += new FileSystemEventHandler(OnFileChanged);
				Watcher.EnableRaisingEvents = true;
			}
			
			/// <see cref="DisposableBase.Dispose"/>
			protected override void Dispose(bool disposing) {
				if (Watcher != null) {
					Watcher.Dispose();
					Watcher = null;
				}
				base.Dispose(disposing);
			}

			/* handle a file change event, trigger asset updates */
			private void OnFileChanged(object sender, FileSystemEventArgs e) {
				// Iterates over a copy because dead references are removed from Assets during the
				// loop.
				var assetReferences = new List<WeakReference>(Assets);
				foreach (var assetRef in assetReferences) {
					var asset = assetRef.Target as Asset;
					if (asset == null) {
						Assets.Remove(assetRef);
					} else {
						// A missing file, as during a save that deletes and rewrites, leaves the
						// asset unchanged.
						if (!File.Exists(m_Path)) {
							continue;
						}
						try {
							// ReadWrite sharing lets the file be read while an editor still holds
							// it open.
							using (var fs = new FileStream(m_Path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite)) {
								var ms = StreamUtil.Copy(fs);
								asset.UpdateSource(ms);
							}
						} catch (Exception ex) {
							Log.Warning("error on asset changed, " + asset.ID + " - " + ex.Message);
							ExceptionUtil.Swallow(ex);
						}
					}
				}
			}
		}
		#endregion

		#region Fields
		private AssetManager m_Manager;
		private Dictionary<String, WatchRecord> m_WatchList;
		private Boolean m_bMonitorChanges;
		#endregion

		#region Constructor
		/// <summary>
		/// Constructs a new instance using the specific asset manager
		/// </summary>
		/// <param name="manager">target asset manager</param>
		/// <param name="monitorChanges">whether or not to monitor for source changes</param>
		public FileSystemProvider(AssetManager manager, Boolean monitorChanges) {
			DebugUtil.AssertNotNull(manager);
			m_bMonitorChanges = monitorChanges;
			m_Manager = manager;
			m_WatchList = new Dictionary<String, WatchRecord>(StringComparer.OrdinalIgnoreCase);
		}
		#endregion

		#region DisposableBase override
		/// <see cref="DisposableBase.Dispose"/>
		protected override void Dispose(bool disposing) {
			foreach (var record in m_WatchList.Values) {
				record.Dispose();
			}
			base.Dispose(disposing);	
		}
		#endregion

		#region Properties
		/// <summary>
		/// The owning asset manager for this source
		/// </summary>
		public AssetManager Manager {
			get {
				return m_Manager;
			}
		}
		#endregion

		#region IAssetProvider implementation
		/// <see cref="IAssetProvider.SupportsAssetPath"/>
		public virtual Boolean SupportsAssetPath(AssetRecord assetRec, CacheOptions cacheOption) {
			try {
				var uri = assetRec.Uri;
				if (uri.IsAbsoluteUri && StringUtil.MatchText(uri.Scheme, "file")) {
					return File.Exists(Uri.UnescapeDataString(uri.AbsolutePath));
				}
			} catch (UriFormatException ex) {
				ExceptionUtil.Swallow(ex);
			}
			
			return false;
		}

		/// <see cref="IAssetProvider.Request"/>
		public virtual Asset Request(AssetRecord assetRec) {
			return this.CreateAsset(assetRec, Uri.UnescapeDataString(assetRec.Uri.AbsolutePath));
		}

		/* create an asset of the correct type */
		protected Asset CreateAsset(AssetRecord assetRec, String filePath) {
			// The file is copied into memory so the file handle is released before the asset uses
			// the data.
			using (var fs = new FileStream(filePath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite)) {
				var ms = StreamUtil.Copy(fs);
				var asset = AssetFactory.Create(assetRec, ms, m_Manager);
				DebugUtil.AssertNotNull(asset);

				/* hookup update notification */
				if (m_bMonitorChanges) {
					// One watcher per path, keyed case-insensitively; later assets from the same
					// file share it.
					if (!m_WatchList.ContainsKey(filePath)) {
						m_WatchList.Add(filePath, new WatchRecord(filePath));
					}
					m_WatchList[filePath].Assets.Add(new WeakReference(asset));
				}

				/* return our asset */

				return asset;
			}
		}
		#endregion
	}
}
