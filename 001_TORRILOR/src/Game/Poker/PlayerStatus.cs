/*
 * Byte-sized player status values; Unknown is 0 and the default.
 */
namespace TORRILOR.Game.Poker
{
	public enum PlayerStatus : byte
	{
		Unknown,
		Playing,
		Waiting,
		Roundopen,
		Foldonbb
	}
}
