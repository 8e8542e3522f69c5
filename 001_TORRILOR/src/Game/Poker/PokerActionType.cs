/*
 * Byte-sized hand actions and stage markers; Unknown is 0, so PreFlop starts at 1.
 */
namespace TORRILOR.Game.Poker
{
	public enum PokerActionType : byte
	{
		Unknown = 0,
		PreFlop,
		Flop,
		Turn,
		River,
		Showdown,
		ShowdownWin,
		Win,
		Fold,
		Check,
		Call,
		Bet,
		Raise,
		BringIn,
		ThirdStreet,
		FourthStreet,
		FifthStreet,
		Vela,
		Muck,
		Deal
	}
}
