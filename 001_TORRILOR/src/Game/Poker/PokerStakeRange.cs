/*
 * Stake bands Low to High as 1 to 3, with Unknown at 0.
 */
namespace TORRILOR.Game.Poker
{
	public enum PokerStakeRange : byte
	{
		Unknown,
		Low,
		Medium,
		High
	}
}
