/*
 * Adds no members. PokerGame's constructor checks for this type to force automatic blind posting.
 */
namespace TORRILOR.Game.Poker
{
	public class TournamentPokerGame : PokerGame
	{
	}
}
