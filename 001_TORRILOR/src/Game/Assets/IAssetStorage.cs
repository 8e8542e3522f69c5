/*
 * Disposable store that accepts an asset with a cache option and lifetime, reporting success.
 */
using System;

namespace TORRILOR.Game.Assets
{
	public interface IAssetStorage : IDisposable
	{
		bool Add( Asset assetRec, CacheOptions cacheOptions, CacheTimeToLive cacheTTL );

		bool IsDisposed { get; }
	}
}
