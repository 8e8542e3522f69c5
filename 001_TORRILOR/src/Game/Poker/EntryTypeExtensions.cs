namespace TORRILOR.Game.Poker
{
	/// <summary>
	/// Questions asked of an <see cref="EntryType"/>.
	/// </summary>
	public static class EntryTypeExtensions
	{
		/// <summary>
		/// True when the entry is paid in cash: cash, or a ticket or cash.
		/// </summary>
		public static bool IsCashOrTicketcach(this EntryType entryType)
		{
			return entryType == EntryType.CASH || entryType == EntryType.TICKETCASH;
		}
	}
}
