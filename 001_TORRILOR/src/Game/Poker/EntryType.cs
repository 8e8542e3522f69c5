/*
 * Byte-sized entry kinds; Regular aliases CASH, both being 6, and 11 has no name.
 */
namespace TORRILOR.Game.Poker
{
	public enum EntryType : byte
	{
		Unknown = 0, 
		FREEROLL = 1, 
		CAKESLICES = 2, 
		GOLDCARDS = 3, 
		TICKET = 4, 
		TICKETCASH = 5, 
		CASH = 6, 
		Donation = 7,
		Event = 8,
		GoldChips = 9,
		Paid = 10,
		Regular = CASH,
		ManagerReward = 12,
		Points = 13,
	}
}
