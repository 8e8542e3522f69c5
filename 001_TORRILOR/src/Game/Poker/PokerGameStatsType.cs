/*
 * Statistic kinds numbered from 0 for SawFlopSB to 6 for OtherWins.
 */
namespace TORRILOR.Game.Poker
{
	public enum PokerGameStatsType
	{
		SawFlopSB,
		SawFlopBB,
		SawFlopOther,
		SawFlopTotal,
		HandsDealt,
		ShowdownsWon,
		OtherWins
	}
}
