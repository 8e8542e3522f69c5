using System;
using TORRILOR.Game.Poker.Controllers;

namespace TORRILOR.Game.Poker.Zones
{
	/// <summary>
	/// The server refused a request at a table.
	/// </summary>
	public class PokerTableErrorArgs : EventArgs
	{
		private readonly PokerTableZone m_Zone;
		private readonly TableErrorCode m_ErrorCode;
		private readonly string[] m_Parameters;

		/// <summary>
		/// Creates the args.
		/// </summary>
		/// <param name="zone">The table that raised the event.</param>
		/// <param name="errorCode">What went wrong.</param>
		/// <param name="parameters">The error's parameters; kept as null when there are none.</param>
		public PokerTableErrorArgs(PokerTableZone zone, TableErrorCode errorCode, params string[] parameters)
		{
			m_Zone = zone;
			m_ErrorCode = errorCode;
			m_Parameters = parameters != null && parameters.Length > 0 ? parameters : null;
		}

		/// <summary>
		/// The table that raised the event.
		/// </summary>
		public PokerTableZone Zone
		{
			get { return m_Zone; }
		}

		/// <summary>
		/// What went wrong.
		/// </summary>
		public TableErrorCode ErrorCode
		{
			get { return m_ErrorCode; }
		}

		/// <summary>
		/// The error's parameters, or null when the message carried none.
		/// </summary>
		public string[] Parameters
		{
			get { return m_Parameters; }
		}
	}
}
