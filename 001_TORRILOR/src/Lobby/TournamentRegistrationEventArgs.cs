using System;
using TORRILOR.Game.Poker.Headers;

namespace TORRILOR.Lobby
{
	/// <summary>
	/// Raised with the lobby's RegisteredForGame when the user has been registered for a
	/// tournament.
	/// </summary>
	public class TournamentRegistrationEventArgs : EventArgs
	{
		private readonly TournamentHeader m_Header;

		/// <summary>
		/// Creates the args.
		/// </summary>
		/// <param name="header">The tournament registered for.</param>
		public TournamentRegistrationEventArgs(TournamentHeader header)
		{
			m_Header = header;
		}

		/// <summary>
		/// The tournament registered for.
		/// </summary>
		public TournamentHeader TournamentHeader
		{
			get { return m_Header; }
		}
	}
}
