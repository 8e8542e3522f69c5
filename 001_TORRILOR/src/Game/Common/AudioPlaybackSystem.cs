/*
 * Audio backend choices; Standard, being 0, is the default.
 */
namespace TORRILOR.Game.Common
{
	public enum AudioPlaybackSystem
	{
		Standard,
		DirectSound
	}
}
