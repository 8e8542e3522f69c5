using System;

namespace TORRILOR.Game.Poker.Zones
{
	/// <summary>
	/// A hand started or ended at a table.
	/// </summary>
	public class PokerTableHandArgs : EventArgs
	{
		private readonly PokerTableZone m_Zone;
		private readonly string m_HandId;

		/// <summary>
		/// Creates the args.
		/// </summary>
		/// <param name="zone">The table that raised the event.</param>
		/// <param name="handId">The hand id.</param>
		public PokerTableHandArgs(PokerTableZone zone, string handId)
		{
			m_Zone = zone;
			m_HandId = handId;
		}

		/// <summary>
		/// The table that raised the event.
		/// </summary>
		public PokerTableZone Zone
		{
			get { return m_Zone; }
		}

		/// <summary>
		/// The hand id.
		/// </summary>
		public string HandId
		{
			get { return m_HandId; }
		}
	}
}
