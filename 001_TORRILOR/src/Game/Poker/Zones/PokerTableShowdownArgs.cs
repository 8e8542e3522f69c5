using System;
using System.Collections.Generic;
using TORRILOR.Game.Poker.Controllers;

namespace TORRILOR.Game.Poker.Zones
{
	/// <summary>
	/// A pot was shown down and awarded.
	/// </summary>
	public class PokerTableShowdownArgs : EventArgs
	{
		private readonly PokerTableZone m_Zone;
		private readonly int m_PotNumber;
		private readonly decimal m_PotAmount;
		private readonly List<PotWinnerInfo> m_HiWinnerInfo;
		private readonly List<PotWinnerInfo> m_LoWinnerInfo;

		/// <summary>
		/// Creates the args.
		/// </summary>
		/// <param name="zone">The table that raised the event.</param>
		/// <param name="potNumber">The pot: 0 the main pot, then the side pots from 1.</param>
		/// <param name="potAmount">The chips in the pot.</param>
		/// <param name="hiWinnerInfo">The winners of the high half.</param>
		/// <param name="loWinnerInfo">The winners of the low half.</param>
		public PokerTableShowdownArgs(PokerTableZone zone, int potNumber, decimal potAmount, List<PotWinnerInfo> hiWinnerInfo, List<PotWinnerInfo> loWinnerInfo)
		{
			m_Zone = zone;
			m_PotNumber = potNumber;
			m_PotAmount = potAmount;
			m_HiWinnerInfo = hiWinnerInfo;
			m_LoWinnerInfo = loWinnerInfo;
		}

		/// <summary>
		/// The table that raised the event.
		/// </summary>
		public PokerTableZone Zone
		{
			get { return m_Zone; }
		}

		/// <summary>
		/// The pot: 0 the main pot, then the side pots from 1.
		/// </summary>
		public int PotNumber
		{
			get { return m_PotNumber; }
		}

		/// <summary>
		/// The chips in the pot.
		/// </summary>
		public decimal PotAmount
		{
			get { return m_PotAmount; }
		}

		/// <summary>
		/// The winners of the high half.
		/// </summary>
		public List<PotWinnerInfo> HiWinnerInfo
		{
			get { return m_HiWinnerInfo; }
		}

		/// <summary>
		/// The winners of the low half.
		/// </summary>
		public List<PotWinnerInfo> LoWinnerInfo
		{
			get { return m_LoWinnerInfo; }
		}
	}
}
