using System;
using TORRILOR.Game.Poker.Controllers;

namespace TORRILOR.Game.Poker.Zones
{
	/// <summary>
	/// The server reserved a seat for the user; the buy-in it asks for.
	/// </summary>
	public class PokerTableSeatReservedArgs : EventArgs
	{
		private readonly PokerTableZone m_Zone;
		private readonly BuyinInfo m_BuyIn;

		/// <summary>
		/// Creates the args.
		/// </summary>
		/// <param name="zone">The table that raised the event.</param>
		/// <param name="buyIn">The seat and the buy-in limits.</param>
		public PokerTableSeatReservedArgs(PokerTableZone zone, BuyinInfo buyIn)
		{
			m_Zone = zone;
			m_BuyIn = buyIn;
		}

		/// <summary>
		/// The table that raised the event.
		/// </summary>
		public PokerTableZone Zone
		{
			get { return m_Zone; }
		}

		/// <summary>
		/// The seat and the buy-in limits.
		/// </summary>
		public BuyinInfo BuyIn
		{
			get { return m_BuyIn; }
		}
	}
}
