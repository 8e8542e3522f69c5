using System;

namespace TORRILOR.Game.Poker.Zones
{
	/// <summary>
	/// A player's chat line at a table.
	/// </summary>
	public class PokerPlayerChatArgs : EventArgs
	{
		private readonly PokerTableZone m_Zone;
		private readonly string m_PlayerName;
		private readonly string m_ChatMessage;
		private readonly PlayerChatType m_ChatType;

		/// <summary>
		/// Creates the args.
		/// </summary>
		/// <param name="zone">The table that raised the event.</param>
		/// <param name="playerName">The player who wrote.</param>
		/// <param name="chatMessage">The text.</param>
		/// <param name="chatType">The kind of chat.</param>
		public PokerPlayerChatArgs(PokerTableZone zone, string playerName, string chatMessage, PlayerChatType chatType)
		{
			m_Zone = zone;
			m_PlayerName = playerName;
			m_ChatMessage = chatMessage;
			m_ChatType = chatType;
		}

		/// <summary>
		/// The table that raised the event.
		/// </summary>
		public PokerTableZone Zone
		{
			get { return m_Zone; }
		}

		/// <summary>
		/// The player who wrote.
		/// </summary>
		public string PlayerName
		{
			get { return m_PlayerName; }
		}

		/// <summary>
		/// The text.
		/// </summary>
		public string ChatMessage
		{
			get { return m_ChatMessage; }
		}

		/// <summary>
		/// The kind of chat.
		/// </summary>
		public PlayerChatType ChatType
		{
			get { return m_ChatType; }
		}
	}
}
