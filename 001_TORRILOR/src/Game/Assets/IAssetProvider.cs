using System;

namespace TORRILOR.Game.Assets
{
	/// <summary>
	/// IsDisposed lets holders test a provider before calling Request.
	/// </summary>
	public interface IAssetProvider : IDisposable
	{
		// evaluate the asset record and cache option, return true if you can retrieve the result
		// CacheOption.Unspecified is due to Provider XML definition
		bool SupportsAssetPath( AssetRecord assetRec, CacheOptions cacheOption );

		Asset Request( AssetRecord assetRec );

		bool IsDisposed { get; }
	}

}
