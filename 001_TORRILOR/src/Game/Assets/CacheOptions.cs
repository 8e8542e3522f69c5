/*
 * Caching choices; MemoryOnly is 0 and so the default, while Unspecified comes last.
 */
namespace TORRILOR.Game.Assets
{
	public enum CacheOptions
	{
		MemoryOnly,
		CacheOnly,
		Never,
		Always,
		Unspecified
	}
}
