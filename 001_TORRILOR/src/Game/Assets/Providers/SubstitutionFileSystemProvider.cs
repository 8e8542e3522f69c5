/*
 * Serves assets from a substitution folder instead of their normal location. The part of an asset
 * URI after "/Assets/" is appended to SubstitutionPath, and a matching file is looked for under a
 * list of alternative extensions. Files found are loaded through the base class with change
 * monitoring on. BeginWatchers adds a recursive watcher over the folder; on any create, change,
 * delete or rename, it finds assets whose substitution path matches and reloads them in place.
 * Nothing is served or watched unless Enabled is set.
 */
namespace TORRILOR.Game.Assets.Providers {
	using System;
	using System.Collections.Generic;
	using System.IO;
	using TORRILOR.Util;

	/// <summary>
	/// An asset filesystem source that allows files to be substituted for 
	/// game xaml resources as the game is being run. This allows 
	/// developers to view the game as they are modifying UI files as they
	/// are still editing.
	/// </summary>
	internal class SubstitutionFileSystemProvider : FileSystemProvider {

		#region Fields
		private Boolean m_bEnabled;
		private FileSystemWatcher m_RootWatcher;
		private String m_SubstitutionPath;

		private Dictionary<String, String[]> m_ExtensionSubstitutions;
		private Dictionary<String, String> m_AssetPaths;
		#endregion

		#region Constructor
		/// <summary>
		/// Constructs a new instance
		/// </summary>
		/// <param name="manager">owning asset manager</param>
		public SubstitutionFileSystemProvider(AssetManager manager)
			: base(manager, true) {

			m_bEnabled = false;
			m_SubstitutionPath = string.Empty;
			m_ExtensionSubstitutions = new Dictionary<String, String[]>(StringComparer.OrdinalIgnoreCase);
			m_AssetPaths = new Dictionary<String, String>(StringComparer.OrdinalIgnoreCase);

			// Candidate extensions are tried in order for each requested extension. For example, a
			// .brush asset is served from the first existing file among .brush, .png, .jpg, .bmp
			// and .xaml. Other extensions get no substitute.
			m_ExtensionSubstitutions.Add(".xaml", new String[] { "xaml" });
			m_ExtensionSubstitutions.Add(".brush", new String[] { "brush", "png", "jpg", "bmp", "xaml" });
		}
		#endregion

		#region Properties
		/// <summary>
		/// Indicates whether or not to enable substitutions. 
		/// Currently off by default.
		/// </summary>
		public Boolean Enabled {
			get {
				return m_bEnabled;
			}
			set {
				m_bEnabled = value;
			}
		}

		/// <summary>
		/// Indicates where to root all substitutions
		/// </summary>
		public String SubstitutionPath {
			get {
				return m_SubstitutionPath;
			}
			set {
				m_SubstitutionPath = value;
				if (!String.IsNullOrEmpty(m_SubstitutionPath)) {
					// The trailing slash lets relative paths be appended by plain concatenation.
					m_SubstitutionPath = StringUtil.ForceEndWith(m_SubstitutionPath, "/");
				} else {
					m_SubstitutionPath = String.Empty;
				}
			}
		}
		#endregion

		#region IAssetProvider override
		/// <see cref="IAssetProvider.SupportsAssetPath"/>
		public override Boolean SupportsAssetPath(AssetRecord assetRec, CacheOptions cacheOption) {
			if (!Enabled) {
				return false;
			}
			try {
				var uri = assetRec.Uri;
				if (uri.IsAbsoluteUri) {
					var path = uri.AbsolutePath;
					path = Uri.UnescapeDataString(path);
					// Example: /game/Assets/ui/main.xaml gives ui/main.xaml, so with
					// SubstitutionPath "C:/dev/" the candidate is C:/dev/ui/main.xaml.
					var relativePath = StringUtil.RightOf(path, "/Assets/");

					/* construct the substitution path */
					path = this.SubstitutionPath + relativePath;
					return !String.IsNullOrEmpty(GetSubstitutePath(path));
				}
			} catch (UriFormatException ex) {
				ExceptionUtil.Swallow(ex);
			}
			
			return false;
		}

		/// <see cref="IAssetProvider.Request"/>
		public override Asset Request(AssetRecord assetRec) {
			if (!Enabled) {
				return null;
			}

			String path = String.Empty;
			path = assetRec.Uri.AbsolutePath;
			path = Uri.UnescapeDataString(path);
			var relativePath = StringUtil.RightOf(path, "/Assets/");

			/* construct the substitution path */
			path = this.SubstitutionPath + relativePath;
			// The result is the file actually found, with whichever extension matched, so that
			// file is what gets loaded and watched.
			path = GetSubstitutePath(path);
			DebugUtil.AssertNotNullOrEmpty(path);
			if (String.IsNullOrEmpty(path)) {
				return null;
			}
			
			var asset = CreateAsset(assetRec, path);
			m_AssetPaths[path] = asset.ID;
			return asset;
		}

		/// <summary>
		/// Returns the first existing file among the candidate extensions, or empty if the
		/// extension has no list or no candidate exists.
		/// </summary>
		private String GetSubstitutePath(String path) {
			String ext = Path.GetExtension(path);
			if (m_ExtensionSubstitutions.ContainsKey(ext)) {
				var substitutions = m_ExtensionSubstitutions[ext];
				foreach (var subExt in substitutions) {
					var subPath = Path.ChangeExtension(path, subExt);
					if (File.Exists(subPath)) {
						return subPath;
					}
				}
			}
			return String.Empty;
		}
		#endregion

		#region FileSystemWatcher code
		/// <summary>
		/// Begins watching all substitution paths for changes. Any updates
		/// will be automatically made in the asset manager
		/// </summary>
		public void BeginWatchers() {
			// Restarting drops any previous watcher and the path map, so repeated calls do not
			// leave two watchers running.
			if (m_RootWatcher != null) {
				m_RootWatcher.Dispose();
				m_RootWatcher = null;
			}
			m_AssetPaths.Clear();

			if (!Enabled) {
				return;
			}

			if (String.IsNullOrEmpty(this.SubstitutionPath)) {
				return;
			}

			if (!Directory.Exists(this.SubstitutionPath)) {
				return;
			}

			m_RootWatcher = new FileSystemWatcher();
			// Properties are set between BeginInit and EndInit. The buffer is enlarged so bursts
			// of changes across many subdirectories are less likely to overflow it and lose
			// events.
			m_RootWatcher.BeginInit();

			m_RootWatcher.InternalBufferSize = 8 * 1024 * 1024; /* 8MB buffer */
			// An empty filter matches every file.
			m_RootWatcher.Filter = String.Empty;
			m_RootWatcher.IncludeSubdirectories = true;
			m_RootWatcher.NotifyFilter = NotifyFilters.FileName |
										NotifyFilters.DirectoryName |
										NotifyFilters.LastWrite |
										NotifyFilters.CreationTime;
			m_RootWatcher.Path = this.SubstitutionPath;

			m_RootWatcher.Created += new FileSystemEventHandler(OnFileUpdate);
			m_RootWatcher.Changed += new FileSystemEventHandler(OnFileUpdate);
			m_RootWatcher.Deleted += new FileSystemEventHandler(OnFileUpdate);
			m_RootWatcher.Renamed += new RenamedEventHandler(OnFileUpdate);

			m_RootWatcher.EnableRaisingEvents = true;
			m_RootWatcher.EndInit();
		}

		private void OnFileUpdate(object sender, FileSystemEventArgs e) {
			// The new path, and for renames the old path, are made absolute with forward slashes
			// so they compare against the computed substitution paths.
			var path = Path.GetFullPath(e.FullPath);
			var renamedPath = String.Empty;
			if (e.ChangeType == WatcherChangeTypes.Renamed) {
				renamedPath = Path.GetFullPath((e as RenamedEventArgs).OldFullPath);
			}
			path = path.Replace('\\', '/');
			renamedPath = renamedPath.Replace('\\', '/');
			// Every registered asset is checked. Its candidate paths use its extension's
			// substitution list, or just its own extension if it has none.
			foreach (var assetRec in Manager.AssetIDTable) {

				/* calculate substitution path */

				var assetPath = String.Empty;
				assetPath = assetRec.Uri.AbsolutePath;
				assetPath = Uri.UnescapeDataString(assetPath);
				var relativePath = StringUtil.RightOf(assetPath, "/Assets/");
				
				if (!String.IsNullOrEmpty(relativePath)) {
					/* calculate the substitution path using relative path*/
					assetPath = StringUtil.Combine(this.SubstitutionPath, "/", relativePath);
					var ext = Path.GetExtension(assetPath);
					var subs = new String[] { ext };
					if (m_ExtensionSubstitutions.ContainsKey(ext)) {
						subs = m_ExtensionSubstitutions[ext];
					}
					foreach (var sub in subs) {
						var subPath = Path.ChangeExtension(assetPath, sub);
						subPath = subPath.Replace('\\', '/');
						try {
							if (StringUtil.MatchText(renamedPath, subPath) ||
								StringUtil.MatchText(path, subPath)) {
								/* force reload the assets */
								ForceReloadAsset(assetRec.AssetID);
								// A Changed event stops at the first match. Create, delete and
								// rename events keep scanning, so every asset mapped to that path
								// is reloaded.
								if (e.ChangeType == WatcherChangeTypes.Changed) {
									return;
								}
							}
						} catch (Exception ex) {
							// A failure for one candidate is logged and the scan continues.
							Log.Error(ex);
						}
					}
				}
			}

		}

		/// <summary>
		/// Reloads only assets currently held in memory. The cached copy is cleared, a fresh copy
		/// is fetched without caching, and the old instance takes the new content, so existing
		/// holders of the old object see the update.
		/// </summary>
		private void ForceReloadAsset(String assetID) {
			var oldAsset = this.Manager.GetAsset(assetID, CacheOptions.MemoryOnly, CacheTimeToLive.Zero);
			if (oldAsset != null) {
				this.Manager.ClearCachedAsset(assetID);
				var newAsset = this.Manager.GetAsset(assetID, CacheOptions.Never, CacheTimeToLive.Zero);
				if (newAsset != null) {
					oldAsset.UpdateFrom(newAsset);
				}
			}		
		}
		#endregion
	}
}
