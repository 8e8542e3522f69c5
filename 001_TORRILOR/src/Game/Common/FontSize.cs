/*
 * Four font sizes from Small to Large; Small is the zero default.
 */
namespace TORRILOR.Game.Common
{
	public enum FontSize
	{
		Small,
		Normal,
		Medium,
		Large
	}
}
