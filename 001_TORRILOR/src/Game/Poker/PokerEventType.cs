/*
 * Event kinds; SitAndGo follows Tournament and so takes the value 3.
 */
namespace TORRILOR.Game.Poker
{
	public enum PokerEventType : byte
	{
		Unknown = 0,
		Ring = 1,
		Tournament = 2,
		SitAndGo
	}
}
