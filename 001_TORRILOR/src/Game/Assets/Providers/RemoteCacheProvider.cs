namespace TORRILOR.Game.Assets.Providers {
	using System;
	using System.Linq;
	using TORRILOR.Util;
	using TORRILOR.Util.Patterns;

	/// <summary>
	/// An asset manager source that allows loading of assets from web
	/// sources.
	/// </summary>
	internal class RemoteCacheProvider : DisposableBase, IAssetProvider {
		private const String TRACE_CAT = "RemoteCacheProvider";

		private AssetManager m_Manager;

		/// <summary>
		/// Constructs a new instance using the specific asset manager
		/// </summary>
		/// <param name="manager">target asset manager</param>
		public RemoteCacheProvider(AssetManager manager) {
			m_Manager = manager;
		}

		/// <see cref="DisposableBase.Dispose"/>
		protected override void Dispose(bool disposing) {
			base.Dispose(disposing);
		}

		/// <see cref="IAssetProvider.SupportsAssetPath"/>
		public bool SupportsAssetPath(AssetRecord assetRec, CacheOptions cacheOption) {
			try {
				var uri = assetRec.Uri;
				if (uri.IsAbsoluteUri) {
					var scheme = uri.Scheme;
					return StringUtil.MatchText(scheme, "http") ||
						StringUtil.MatchText(scheme, "https") ||
						StringUtil.MatchText(scheme, "ftp");
				}
			} catch (UriFormatException ex) {
				ExceptionUtil.Swallow(ex);
			} catch (InvalidOperationException ioex) {
				ExceptionUtil.Swallow(ioex);
			}
			
			return false;
		}

		/// <see cref="IAssetProvider.Request"/>
		public Asset Request(AssetRecord assetRec) {
			var uri = assetRec.Uri;
			try {
				// Only http, https and ftp URIs reach this, per SupportsAssetPath.
				var stream = DownloadUtil.DownloadToStream(uri, null);
				return AssetFactory.Create(assetRec, StreamUtil.EnsureAtStart(stream), m_Manager);
			} catch (Exception ex) {
				// The failure is recorded on the asset record before rethrowing so callers can
				// inspect the last load result.
				assetRec.LastLoadResult = new AssetRecordLoadResult(AssetRecordLoadResultCode.Error, ex.Message);
				m_Manager.UpdateRecord(assetRec);

				m_Manager.LogChannel.Warning(TRACE_CAT, "Failed to load asset, giving up. from " + uri.ToString() + " " + ex.Message);
				throw;
			}
		}
	}
}
