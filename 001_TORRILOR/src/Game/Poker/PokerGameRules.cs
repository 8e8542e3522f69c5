namespace TORRILOR.Game.Poker
{
	/// <summary>
	/// Fixed facts of the poker variants that the table code needs.
	/// </summary>
	public static class PokerGameRules
	{
		/// <summary>
		/// Milliseconds the deal of all hole cards takes on screen; a table spreads it over the
		/// cards it deals.
		/// </summary>
		public const double DealDelay = 500;

		/// <summary>
		/// The cards each player is dealt for himself in a hand of the variant: 2 in Hold'em, 4 in
		/// Omaha, 5 in five card stud and Telesina, 7 in the seven card studs and Razz. A mixed or
		/// unknown game counts as Hold'em.
		/// </summary>
		/// <param name="gameType">The variant.</param>
		public static int GetNumberOfHoleCards(PokerGameType gameType)
		{
			switch (gameType)
			{
				case PokerGameType.Omaha:
				case PokerGameType.OmahaHiLo:
					return 4;
				case PokerGameType.FiveCardStud:
				case PokerGameType.Telesina:
					return 5;
				case PokerGameType.SevenCardStud:
				case PokerGameType.SevenCardStudHiLo:
				case PokerGameType.Razz:
					return 7;
				default:
					return 2;
			}
		}
	}
}
