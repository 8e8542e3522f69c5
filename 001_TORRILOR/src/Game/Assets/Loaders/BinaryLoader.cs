/*
 * Catch-all loader: it claims every asset type, labels any path or stream Binary, and has the
 * lowest priority. Loading reads no bytes. It only rebinds the asset's context to a stream and
 * records OK. Load does this by calling ReLoad with the asset's current source.
 */
using System.IO;

namespace TORRILOR.Game.Assets.Loaders
{
	public class BinaryLoader : IAssetLoader
	{
		public LoaderPriority Priority
		{
			get { return LoaderPriority.Lowest; }
		}

		public Asset Create( AssetManager owner, AssetRecord rec, Stream source )
		{
			return new TORRILOR.Game.Assets.Types.BinaryAsset( owner, new AssetLoaderContext( this, rec, source ) );
		}

		public AssetType DetermineAssetType( string assetId, string path, Stream source, bool verifyData )
		{
			return AssetType.Binary;
		}

		public bool Supports( AssetType type )
		{
			return true;
		}

		public void Load( Asset asset )
		{
			ReLoad( asset, asset.Source );
		}

		public void ReLoad( Asset asset, Stream source )
		{
			asset.LoaderContext.UpdateSource( source );
			asset.SetLastLoadResult( AssetRecordLoadResultCode.OK, string.Empty );
		}
	}
}
