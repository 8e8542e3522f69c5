/*
 * Outcome codes for an asset load; BinaryLoader, PackedImageLoader and SoundLoader set OK on every
 * reload.
 */
namespace TORRILOR.Game.Assets
{
	public enum AssetRecordLoadResultCode
	{
		None,
		OK,
		Missing,
		Error,
		InvalidPath,
		ResourceLoadException
	}
}
