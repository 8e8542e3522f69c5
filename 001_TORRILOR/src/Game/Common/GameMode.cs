/*
 * Real, play or replay mode; Real is 0, so it is the default.
 */
namespace TORRILOR.Game.Common
{
	public enum GameMode
	{
		Real,
		Play,
		Replay
	}
}
