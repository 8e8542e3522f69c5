/*
 * Seat positions, with Unknown at 0 and Early through BigBlind as 1 to 6.
 */
namespace TORRILOR.Game.Poker
{ 
	public enum PlayerPositionType : byte
	{
		Unknown = 0,
		Early,
		Late,
		Cutoff,
		Dealer,
		SmallBlind,
		BigBlind
	}
}
