/*
 * Asset kinds; Unknown is what each loader's DetermineAssetType returns when its checks fail.
 */
namespace TORRILOR.Game.Assets
{
	public enum AssetType
	{
		Unknown,
		Image,
		Sound,
		XAML,
		BAML,
		Binary,
		Flash,
		PackedImage
	}
}
