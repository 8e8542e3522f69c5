/*
 * Rendering mode; Hardware is 0, the default.
 */
namespace TORRILOR
{
	public enum GraphicsMode
	{
		Hardware, Software
	}
}
