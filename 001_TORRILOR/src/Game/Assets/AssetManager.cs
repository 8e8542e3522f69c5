using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using TORRILOR.Util;
using TORRILOR.Service;
using TORRILOR.Game.Common;
using System.IO;
using TORRILOR.Skinning;
using TORRILOR.Game.Assets.Providers;
using System.Threading;
using TORRILOR.Threading;

namespace TORRILOR.Game.Assets
{
	/// <summary>
	/// Main entry point for loading and access to asset data.
	/// </summary>
	public sealed class AssetManager : BaseTORRILORService<AssetManager>  
	{
		/// <summary>
		/// The asset load event raised when an asset load begins.
		/// </summary>
		public event AssetLoadEvent LoadAssetStarted;

		/// <summary>
		/// The asset load event raised when an asset load completes.
		/// </summary>
		public event AssetLoadEvent LoadAssetComplete;

		/// <summary>
		/// The lock and the task context share this name; they are separate objects.
		/// </summary>
		private const string SYNC_LOCK_NAME = "AssetManager";
		private const string TASK_CONTEXT_NAME = "AssetManager";

		/// <summary>
		/// The collection of input providers.
		/// </summary>
		private readonly List<IAssetProvider> m_Providers;
		/// <summary>
		/// Custom providers are consulted only after all built-in providers in GetAsset.
		/// </summary>
		private readonly List<IAssetProvider> m_CustomProviders;
		/// <summary>
		/// Checked in order by TryGetAssetFromCache: memory cache first, then the local disk cache.
		/// </summary>
		private readonly List<IAssetProvider> m_CacheProviders;
		private readonly List<IAssetStorage> m_Stores;

		/// <summary>
		/// The memory cache provider to check/store in.
		/// </summary>
		private MemoryCacheProvider m_MemCache;

		/// <summary>
		/// provider for substituting local files
		/// </summary>
		private SubstitutionFileSystemProvider m_SubProvider;

		// Asset table that maps IDs to URI strings that identify an asset.
		private IAssetIDTable m_ActiveTable;

		/// <summary>
		/// Used for async load operations.
		/// </summary>
		private TaskContext m_TaskContext;
			
		/// <summary>
		/// Keyed by requested ID, case-insensitively, so one in-flight load serves every caller
		/// asking for the same ID.
		/// </summary>
		private readonly Dictionary<string, AssetRequest> m_PendingRequests;

		/// <summary>
		/// Thread sync lock to prevent operations from cross running.
		/// </summary>
		private SyncLock m_Lock;

		/// <summary>
		/// The log channel used by this manager.
		/// </summary>
		private readonly LogChannel m_LogChannel;

		/// <summary>
		/// Flag to disable source stream disposal.
		/// </summary>
		private bool m_bDisposeSourceStreams;

		internal AssetManager()
			: base(false)
		{
			m_Providers = new List<IAssetProvider>();
			m_CustomProviders = new List<IAssetProvider>();
			m_CacheProviders = new List<IAssetProvider>();
			m_Stores = new List<IAssetStorage>();
			// Ordinal ignore-case must match the asset table's comparer, or a pending lookup could
			// miss a request the table would resolve.
			m_PendingRequests = new Dictionary<string, AssetRequest>(StringComparer.OrdinalIgnoreCase);
			m_ActiveTable = new SimpleAssetIDTable();
			m_Lock = new SyncLock(SYNC_LOCK_NAME);
			m_bDisposeSourceStreams = false;

			// Create log channel.
			Log.Add(m_LogChannel = new LogChannel("Assets"));
			// Created here rather than in Initialize so callers can add redirect indexes before
			// the service starts.
			this.Redirector = new AssetPathRedirector();
		}

		public override void Initialize()
		{
			if (this.IsInitialized)
				return;

			// Providers are built on first Initialize only; later calls return early above.
			ResetProviders();

			base.Initialize();
		}

		/// <summary>
		/// Clears and re-initializes the provider table.
		/// </summary>
		public void ResetProviders()
		{
			// Fetched outside the lock so the service lookup never runs while m_Lock is held.
			var opts = ServiceLocator.Get<GameOptionsManager>().Default;

			using(m_Lock.SafeEnter())
			{
				// A provider that is also a store (memory and local cache) is disposed here, and
				// the IsDisposed checks stop the second loop disposing it again.
				foreach (var item in m_Providers)
				{
					if (!item.IsDisposed) item.Dispose();
				}
				m_Providers.Clear();
				foreach (var item in m_Stores)
				{
					if (!item.IsDisposed) item.Dispose();
				}
				m_Stores.Clear();
				// Only cleared, not disposed: every cache provider is also in m_Providers and
				// m_Stores.
				m_CacheProviders.Clear();

				// Order in m_Providers sets lookup priority: memory, local cache, file system,
				// then remote.
				m_MemCache = new MemoryCacheProvider();
				m_Providers.Add(m_MemCache);
				m_CacheProviders.Add(m_MemCache);
				m_Stores.Add(m_MemCache);					// Add to memory store for this app instance

				LocalCacheProvider localCache = new LocalCacheProvider(this);
				m_Providers.Add(localCache);
				m_CacheProviders.Add(localCache);
				m_Stores.Add(localCache);					// store in our local cache
				m_Providers.Add(new FileSystemProvider(this, /* bCreateSubstitution */ false));
				m_Providers.Add(new RemoteCacheProvider(this));
			}
		}

		protected override void Dispose(bool disposing)
		{
			// Runs without m_Lock, so it must not race ResetProviders or a pending request.
			foreach (var item in m_Providers)
			{
				if (!item.IsDisposed) item.Dispose();
			}
			m_Providers.Clear();
			foreach (var item in m_Stores)
			{
				if (!item.IsDisposed) item.Dispose();
			}
			m_Stores.Clear();

			base.Dispose(disposing);
		}
		
		/// <summary>
		/// Gets the log channel used by this manager.
		/// </summary>
		public LogChannel LogChannel { get { return m_LogChannel; } }

		/// <summary>
		/// Gets or sets the asset path redirector.
		/// </summary>
		public AssetPathRedirector Redirector { get; set; }

		/// <summary>
		/// Assigns a new Asset ID table.
		/// </summary>
		/// <param name="table">The new asset table.</param>
		public void AssignAssetIDTable(IAssetIDTable table)
		{
			DebugUtil.AssertNotNull(table);
			CheckNotDisposed();

			using(m_Lock.SafeEnter())
			{
				m_ActiveTable = table;
				Log.Info("Asset Count: " + m_ActiveTable.Count);
			}

			// Watchers start after the lock is released, so watcher startup never blocks other
			// table readers.
			foreach (var item in m_Providers)
			{
				if (item is SubstitutionFileSystemProvider)
					((SubstitutionFileSystemProvider)item).BeginWatchers();
			}
		}

		/// <summary>
		/// Clears the memory cache.
		/// </summary>
		public void ClearCache()
		{
			CheckNotDisposed();

			using(m_Lock.SafeEnter())
			{
				if (m_MemCache != null)
					m_MemCache.Clear();
			}
		}

		/// <summary>
		/// Removes a single asset from the memory cache.
		/// </summary>
		public void ClearCachedAsset(string assetID)
		{
			CheckNotDisposed();

			using(m_Lock.SafeEnter())
			{
				if (m_MemCache != null)
					m_MemCache.Remove(assetID);
			}
		}

		/// <summary>
		/// Gets whether any asset requests are pending.
		/// </summary>
		public bool IsLoadingAssets
		{
			get
			{
				// Reads the pending count without the lock, so the value may already be stale when
				// returned.
				return (this.PendingAssetRequestCount > 0);
			}
		}

		public int PendingAssetRequestCount
		{
			get
			{
				return m_PendingRequests.Count;
			}
		}

		/// <summary>
		/// Gets the setting to dispose source stream on asset load.
		/// </summary>
		internal bool DisposeSourceStreams
		{
			get { return m_bDisposeSourceStreams; }
		}

		public void AddProvider(IAssetProvider provider)
		{
			using (m_Lock.SafeEnter())
			{
				// Inserted at the front: the most recently added custom provider is asked first
				// among custom providers.
				m_CustomProviders.Insert(0, provider);
			}
		}

		public bool IsDefined(string assetID)
		{
			CheckNotDisposed();
			if (string.IsNullOrEmpty(assetID)) return false;
			using (m_Lock.SafeEnter())
			{
				AssetRecord recTest;
                // The table is swapped under this lock, so lookups also take it to see a whole
                // table.
                return (m_ActiveTable != null && m_ActiveTable.Find(assetID, out recTest));
			}
		}

		public void Verify(string assetID)
		{
			Asset asset = GetAsset(assetID);
			asset.Verify();
		}

		public bool VerifyAssetData
		{
			get
			{
				return true;
			}
		}

		public void ReloadAssets()
		{
		}

		/// <summary>
		/// Gets the specified Asset's record.
		/// </summary>
		public bool GetAssetRecord(string assetID, out AssetRecord rec)
		{
			// Initialised because out parameters must be assigned even when the table is null.
			rec = new AssetRecord();
			using(m_Lock.SafeEnter())
			{
                return (m_ActiveTable != null && m_ActiveTable.Find(assetID, out rec));
			}   
		}

		/// <summary>
		/// Gets an asset with the specified ID. All data
		/// will be loaded at this time.
		/// </summary>
		/// <param name="assetID">The ID of the asset to get.</param>
		/// <returns>Asset object with the data requested.</returns>
		public Asset GetAsset(string assetID)
		{
			CheckNotDisposed();
			return GetAsset(assetID, CacheOptions.Unspecified, CacheTimeToLive.Unspecified);
		}

		/// <summary>
		/// Gets an asset with the specified ID. All data
		/// will be loaded at this time.
		/// </summary>
		/// <param name="assetID">The ID of the asset to get.</param>
		/// <returns>Asset object with the data requested.</returns>
		public Asset GetAsset(string assetID, CacheOptions cacheOption, CacheTimeToLive cacheTTL)
		{
			Asset newAsset;
			AssetRecord assetRecord;

			CheckNotDisposed();
			DebugUtil.AssertNotNullOrEmpty(assetID);
			// Release builds skip the assert above, so an empty ID still returns null here.
			if (string.IsNullOrEmpty(assetID)) return null;		// No valid asset ID's passed.

			// An ID missing from the table yields a record whose path is the ID itself, so raw
			// paths load too.
			assetRecord = GetAssetRecord(assetID);
			// Cache lookup uses the caller's option before it is defaulted from the record;
			// Unspecified falls through to all cache providers.
			if (TryGetAssetFromCache(assetRecord, cacheOption, out newAsset))
				return newAsset;

			if (cacheOption == CacheOptions.Unspecified)
				cacheOption = assetRecord.CacheOption;

			if (cacheTTL == CacheTimeToLive.Unspecified)
				cacheTTL = assetRecord.CacheTTL;

			// Providers are queried lazily in order; the first non-null result wins and later
			// providers are never asked.
			newAsset = m_Providers.Concat(m_CustomProviders)
					.Where(provider => provider.SupportsAssetPath(assetRecord, cacheOption))
					.Select(provider => provider.Request(assetRecord))
					.FirstOrDefault(a => a != null);

			// If no provider could handle this path, so reqeust it,
			// then just abort here
			if (newAsset == null)
				return null;

			// Failed loads are never stored, so a later request retries instead of getting a
			// cached failure.
			if (newAsset.Record.LastLoadResult.Code == AssetRecordLoadResultCode.OK && cacheOption != CacheOptions.Never)
			{
				// Store the newly loaded asset in all stores.
				foreach(IAssetStorage store in m_Stores)
					store.Add(newAsset, cacheOption, cacheTTL);
			}

			// Runs for cached hits too? No: cache hits return earlier, so only fresh loads reach
			// OnCompleteInit.
			newAsset.OnCompleteInit();
			return newAsset;
		}

		// Returns an assertional miss record that causes the manager to
		// use the embedded URI
		private AssetRecord GetAssetRecord(string assetID)
		{
			AssetRecord rec;

			using (m_Lock.SafeEnter())
			{
                if (m_ActiveTable == null || !m_ActiveTable.Find(assetID, out rec))
                {
                    // Type is Unknown and the path is the ID, e.g. ID "ui/a.png" becomes path
                    // "ui/a.png".
                    rec = new AssetRecord(assetID, AssetType.Unknown, assetID, string.Empty);
                }
			}

			return rec;
		}

		private bool TryGetAssetFromCache(AssetRecord record, CacheOptions cacheOption, out Asset asset)
		{
			asset = null;

			// Not allowed to use cached asset
			if (cacheOption == CacheOptions.Never)
				return false;

			if (cacheOption == CacheOptions.MemoryOnly)
			{
				// Return item from memory cache if needed
				asset = (m_MemCache != null ? m_MemCache.Request(record) : null); // return whatever it returns
				// Returns true even on a miss, so MemoryOnly never falls through to a provider
				// load and yields null.
				return true;
			}
			else
			{	// Check all cache providers for existing copy

				foreach (var cache in m_CacheProviders)
				{
					if ((asset = cache.Request(record)) != null)
						return true;
				}
				
				// True with a null asset tells GetAsset to stop and return null without loading.
				if (cacheOption == CacheOptions.CacheOnly)		// No in cache and not allowed to load it
					return true;		// null

				// fall through to return false
			}

			return false;
		}

		/// <summary>
		/// Attempts to create an in-memory only XAML skin asset from a string.
		/// 
		/// This is usually used when initializing a skin from file for the
		/// skin manager. Don't use this for anything else.
		/// </summary>
		public Asset GetXamlAssetFromString(string xamlString)
		{
			try
			{
				// Convert a skin definition string to an in memory Xaml asset.
				// This will get wrapped by the AssetFactory, or null returned on failure.

				byte[] byteArray = Encoding.UTF8.GetBytes(xamlString);

				// The stream is handed to the new asset and not disposed here.
				MemoryStream memStream = new MemoryStream(byteArray, 0, byteArray.Length, /*writeable*/false, /*visible*/ true);

				// The whole XAML string is used as the record's path.
				return AssetFactory.CreateXaml(new AssetRecord("OverrideSkin", AssetType.XAML, xamlString, string.Empty), memStream, this);
			}
			catch (Exception e)
			{
				Log.Error(e, "Error failed to read Xaml skin properties from string resource: " + xamlString);
				return null;
			}
		}


		/// <summary>
		/// Begins an asset load operation. 
		/// </summary>
		/// <param name="path">Path to load from.</param>
		/// <param name="onCompleted">Function to call on completion.</param>
		/// <param name="state">Caller-defined state object.</param>
		/// <returns>Returns a new IAsyncResult to track the operation.</returns>
		public IAsyncResult BeginGetAsset(string path, AssetLoadEvent onCompleted, object state, CacheOptions cacheOption, CacheTimeToLive cacheTTL)
		{
			CheckNotDisposed();
			DebugUtil.AssertNotNull(onCompleted);
			DebugUtil.AssertNotNullOrEmpty(path);

			AssetRequest asyncRequest = null;
			using (m_Lock.SafeEnter())
			{
				// Requests are matched by path; later cache options and TTL are ignored while one
				// is pending.
				if (m_PendingRequests.ContainsKey(path))
				{
					asyncRequest = m_PendingRequests[path];
					if (asyncRequest.IsCompleted)
					{
						// Called synchronously under m_Lock, so the callback must not block on
						// work needing this lock.
						onCompleted(this, asyncRequest.Asset, path, 100, false, string.Empty, state);
					}
					else
					{
						// Load already in progress, attach callback
						asyncRequest.Completed += (src, a, id, prog, err, det, st) => onCompleted(src, a, id, prog, err, det, state);
					}
				}
				else
				{
					// No load already in progress, initiate it and add to the pending list
					asyncRequest = new AssetRequest(path, onCompleted, state, cacheOption, cacheTTL, this);
					m_PendingRequests.Add(path, asyncRequest);
					asyncRequest.Started += OnAssetReqStarted;
					asyncRequest.Completed += OnAssetReqCompleted;
					// Start may complete synchronously from the memory cache, raising Completed
					// while the lock is still held.
					asyncRequest.Start();
				}
			}
			return asyncRequest;
		}

		/// <summary>
		/// Gets a copy for the asset ID table.
		/// </summary>
		public IAssetIDTable AssetIDTable
		{
			get
			{
				using (m_Lock.SafeEnter())
				{
					// Can't return references to the tables, since they may get disposed out
					// from under the caller. So return a simple copy instead.

					SimpleAssetIDTable copy = new SimpleAssetIDTable();
					if (m_ActiveTable != null)
						m_ActiveTable.CopyTo(copy);

					return copy;
				}
			}
		}

		internal void UpdateRecord(AssetRecord rec)
		{
			// Only existing IDs are updated; records for unknown IDs are dropped silently. Not
			// locked.
			if (m_ActiveTable.Contains(rec.AssetID))
			{
				m_ActiveTable.Update(rec);
			}
		}

		private void OnAssetReqCompleted(AssetManager source, Asset asset, string assetID, int progress, bool hasError, string details, object state)
		{
			DebugUtil.Assert(Object.Equals(source, this), "Receieved completed event from wrong manager");
			AssetRequest asyncRequest;

			using (m_Lock.SafeEnter())
			{
				// The indexer throws if the entry is gone, so each request must complete exactly
				// once.
				asyncRequest = m_PendingRequests[assetID];
				m_PendingRequests.Remove(assetID);
			}
			
			if (hasError)
			{
				this.LogChannel.Warning(string.Format("Asset load error: {0} {1}", assetID, details));
			}

			EventHelper.RaiseAsync(this.LoadAssetComplete, this, asset, assetID, progress, hasError, details, state);
		}

		void OnAssetReqStarted(AssetManager source, Asset asset, string assetID, int progress, bool hasError, string details, object state)
		{
			DebugUtil.Assert(Object.Equals(source, this), "Receieved completed event from wrong manager");
			EventHelper.RaiseAsync(this.LoadAssetStarted, this, asset, assetID, progress, hasError, details, state);
		}

		/// <summary>
		/// Gets the current context used for async operations.
		/// </summary>
		internal TaskContext GetTaskContext()
		{
			// Lazily created without the lock; two threads calling at once could each create a
			// context.
			if (m_TaskContext == null)
			{
				TaskManager mgr = ServiceLocator.Get<TaskManager>();
				m_TaskContext = mgr.CreateContext(TASK_CONTEXT_NAME, true);
			}
			return m_TaskContext;
		}

		class AssetRequest : IAsyncResult
		{
			private string m_RequestedAssetId;
			private AssetManager m_Manager;
			private Task m_Task;

			private bool m_bComplete;
			private Asset m_Asset;

			public event AssetLoadEvent Started;
			public event AssetLoadEvent Completed;

			CacheOptions m_CacheOption;
			CacheTimeToLive m_CacheTTL;
			object m_State;

			bool m_bHasError;
			string m_ErrDetails;

			internal AssetRequest(
				string assetId, 
				AssetLoadEvent onCompleted, 
				object state, 
				CacheOptions cacheOption, 
				CacheTimeToLive cacheTTL, 
				AssetManager manager)
			{
				m_RequestedAssetId = assetId;
				m_Manager = manager;
				m_State = state;
				m_CacheOption = cacheOption;
				m_CacheTTL = cacheTTL;
				this.Completed += onCompleted;

				m_bHasError = false;
				m_ErrDetails = string.Empty;
				m_bComplete = false;
			}

			public Asset Asset { get { return m_Asset; } }

			internal void Start()
			{
				DebugUtil.Assert(m_Task == null, "Request has already been started");
				if (m_Task != null) return;

				// Check if we already have the asset completed
				m_Asset = m_Manager.GetAsset(m_RequestedAssetId, CacheOptions.MemoryOnly, CacheTimeToLive.Zero);
				// A memory-cache hit completes inline with no task, so the wait handle stays null.
				if (m_Asset != null)
				{
					this.DoCompleteRequest();
				}
				else
				{
					// Kick off an async load
					TaskManager manager = ServiceLocator.Get<TaskManager>();
					DebugUtil.AssertNotNull(manager);
					m_Task = manager.CreateTask(this, string.Format("Asset Req [{0}]", m_RequestedAssetId), DoRequest, m_State, m_Manager.GetTaskContext());
				}
			}

			void DoRequest(Task task, object state)
			{
				// raise begin load event early
				EventHelper.RaiseAsync(this.Started, m_Manager, null, m_RequestedAssetId, 0, false, string.Empty, m_State);

				try
				{
					m_Asset = m_Manager.GetAsset(m_RequestedAssetId, m_CacheOption, m_CacheTTL);
				}
				catch (Exception ex)
				{
					m_bHasError = true;
					m_ErrDetails = ex.Message;

					m_Manager.LogChannel.Error(ex, "Asset load raised exception: " + ex.Message);
					ExceptionUtil.Swallow(ex);
				}
				finally
				{
					// Completion is raised in finally so the pending entry is removed even when
					// the load throws.
					this.DoCompleteRequest();
				}
			}

			void DoCompleteRequest()
			{
				// Set before raising so IsCompleted is true for callbacks and for a rejoining
				// BeginGetAsset.
				m_bComplete = true;
				try
				{
					EventHelper.RaiseAsync(this.Completed, m_Manager, m_Asset, m_RequestedAssetId, 100, m_bHasError, m_ErrDetails, m_State);
				}
				catch (Exception ex)
				{
					m_Manager.LogChannel.Error(ex, "Asset load completion callback raised exception: " + ex.Message);
					ExceptionUtil.Swallow(ex);
				}
			}

			#region IAsyncResult Members

			public object AsyncState
			{
				get { return m_State; }
			}

			public WaitHandle AsyncWaitHandle
			{
				get 
				{
					if (m_Task != null)
						return m_Task.AsyncWaitHandle;
					// Null when the request completed synchronously; callers must not wait on it
					// in that case.
					return null;
				}
			}

			public bool CompletedSynchronously
			{
				get
				{
					if (m_Task != null)
						return m_Task.CompletedSynchronously;
					else
						return m_bComplete;
				}
			}

			public bool IsCompleted
			{
				get
				{
					if(m_Task!=null)
						return m_bComplete || m_Task .IsCompleted;
					else
						return m_bComplete;
				}
			}

			#endregion
		}

	}
}
