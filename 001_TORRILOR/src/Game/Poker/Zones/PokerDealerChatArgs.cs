using System;

namespace TORRILOR.Game.Poker.Zones
{
	/// <summary>
	/// A dealer message at a table: the kind and its parameters, as the server sent them.
	/// </summary>
	public class PokerDealerChatArgs : EventArgs
	{
		private readonly PokerTableZone m_Zone;
		private readonly DealerChatType m_ChatType;
		private readonly string[] m_Parameters;

		/// <summary>
		/// Creates the args.
		/// </summary>
		/// <param name="zone">The table that raised the event.</param>
		/// <param name="chatType">The kind of message.</param>
		/// <param name="parameters">The message parameters; may be null.</param>
		public PokerDealerChatArgs(PokerTableZone zone, DealerChatType chatType, string[] parameters)
		{
			m_Zone = zone;
			m_ChatType = chatType;
			m_Parameters = parameters;
		}

		/// <summary>
		/// The table that raised the event.
		/// </summary>
		public PokerTableZone Zone
		{
			get { return m_Zone; }
		}

		/// <summary>
		/// The kind of message.
		/// </summary>
		public DealerChatType ChatType
		{
			get { return m_ChatType; }
		}

		/// <summary>
		/// The message parameters; may be null.
		/// </summary>
		public string[] Parameters
		{
			get { return m_Parameters; }
		}
	}
}
