/*
 * A ring-game PokerGame that adds no members of its own.
 */
namespace TORRILOR.Game.Poker
{
	public class RingGamePokerGame : PokerGame
	{
	}
}
