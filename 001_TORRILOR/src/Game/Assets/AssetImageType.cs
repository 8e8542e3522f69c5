/*
 * Image formats that ImageLoader.VerifyData can report, with Unknown when no signature matches.
 */
namespace TORRILOR.Game.Assets
{
	public enum AssetImageType
	{
		Unknown,
		PNG,
		JPEG,
		BMP,
		GIF
	}
}
