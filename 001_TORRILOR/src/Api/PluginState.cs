/*
 * Plugin states; Unknown is 0, so it is the default value.
 */
namespace TORRILOR.Api
{
	public enum PluginState
	{
		Unknown,
		Ready
	}
}
