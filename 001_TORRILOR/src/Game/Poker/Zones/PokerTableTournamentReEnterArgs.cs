using System;

namespace TORRILOR.Game.Poker.Zones
{
	/// <summary>
	/// The user may re-enter the tournament at another table.
	/// </summary>
	public class PokerTableTournamentReEnterArgs : EventArgs
	{
		private readonly PokerTableZone m_Zone;
		private readonly int m_TournamentID;
		private readonly int m_TableID;

		/// <summary>
		/// Creates the args.
		/// </summary>
		/// <param name="zone">The table that raised the event.</param>
		/// <param name="tournamentID">The tournament.</param>
		/// <param name="tableID">The table to join.</param>
		public PokerTableTournamentReEnterArgs(PokerTableZone zone, int tournamentID, int tableID)
		{
			m_Zone = zone;
			m_TournamentID = tournamentID;
			m_TableID = tableID;
		}

		/// <summary>
		/// The table that raised the event.
		/// </summary>
		public PokerTableZone Zone
		{
			get { return m_Zone; }
		}

		/// <summary>
		/// The tournament.
		/// </summary>
		public int TournamentID
		{
			get { return m_TournamentID; }
		}

		/// <summary>
		/// The table to join.
		/// </summary>
		public int TableID
		{
			get { return m_TableID; }
		}
	}
}
