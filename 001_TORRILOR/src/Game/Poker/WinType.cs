/*
 * Prize kinds; unlike EntryType, CASH here is 5, not 6.
 */
namespace TORRILOR.Game.Poker
{
	public enum WinType : byte
	{
		Unknown = 0, 
		TEXT = 1, 
		CAKESLICES = 2, 
		GOLDCARDS = 3, 
		TICKET = 4, 
		CASH = 5
	}
}
