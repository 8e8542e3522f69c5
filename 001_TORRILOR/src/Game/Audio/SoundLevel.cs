/*
 * Sound levels and override kinds; Normal is 0, the default.
 */
namespace TORRILOR.Game.Audio
{
	public enum SoundLevel
	{
		Normal,
		Alert,
		Always,
		IgnoreMute,
		GlobalOverride,
		AllOverride,
		SourceOverride,
		UserInterface
	}
}
