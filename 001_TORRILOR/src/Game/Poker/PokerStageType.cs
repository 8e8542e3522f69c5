/*
 * Betting stages numbered 0 to 10; BringIn is 6, after Showdown rather than before PreFlop.
 */
namespace TORRILOR.Game.Poker
{
	public enum PokerStageType : byte
	{
		Unknown = 0,
		PreFlop = 1,
		Flop = 2,
		Turn = 3,
		River = 4,
		Showdown = 5,
		BringIn = 6,
		ThirdStreet = 7,
		FourthStreet = 8,
		FifthStreet = 9,
		Vela = 10
	}
}
