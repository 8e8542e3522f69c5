/*
 * Limit kinds; NoLimit is 0, so it is the default rather than Unknown.
 */
namespace TORRILOR.Game.Poker
{
	public enum PokerLimitType : byte
	{
		NoLimit,
		PotLimit,
		FixedLimit,
		Unknown,
	}
}
