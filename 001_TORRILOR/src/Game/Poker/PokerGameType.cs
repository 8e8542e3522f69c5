/*
 * Byte-sized game variants numbered explicitly 0 to 17. Besides the games it holds the grouping
 * values All, NoLimit, TournamentSNG and HeadsUp.
 */
namespace TORRILOR.Game.Poker
{
	public enum PokerGameType : byte
	{
		Unknown = 0,
		TexasHoldem = 1,
		Omaha = 2,
		OmahaHiLo = 3,
		SevenCardStud = 4,
		SevenCardStudHiLo = 5,
		FiveCardStud = 6,
		Razz = 7,
		HORSE = 8, //The Flex
		Telesina = 9,
		All = 10,
		NoLimit = 11,
		TournamentSNG = 12,
		HeadsUp = 13,
		Courchevel = 14,
		SixPlusHoldem = 15,
		MultipleHoldem6And9 = 16,
		Zag = 17
	}
}
