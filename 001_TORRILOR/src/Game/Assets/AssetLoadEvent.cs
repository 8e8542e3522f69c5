/*
 * Callback signature for asset load progress, carrying the asset, error state, details and caller
 * state.
 */
namespace TORRILOR.Game.Assets
{
	public delegate void AssetLoadEvent( AssetManager source, Asset asset, string assetID, int progress, bool hasError, string details, object state );
}
