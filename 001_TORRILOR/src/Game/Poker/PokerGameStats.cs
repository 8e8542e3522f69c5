using System.Collections.Generic;
using TORRILOR.Game.Common;
using TORRILOR.Game.Poker.Actors;
using TORRILOR.Util;

namespace TORRILOR.Game.Poker
{
    /// <summary>
    /// The table's statistics as the server sends them, and the local player's hand counts that
    /// the table adds at each hand end while <see cref="IsEnabled"/> is set.
    /// </summary>
    public class PokerGameStats : BindableObject
    {
        private readonly Dictionary<PokerGameStatsType, int> m_Counts = new Dictionary<PokerGameStatsType, int>();
        private decimal m_HandsPerHour;
        private decimal m_AveragePot;
        private int m_ViewFlopPercentage;
        private int m_ObserverCount;
        private CurrencyCode m_Currency;
        private bool m_IsEnabled;

        /// <summary>Hands played per hour at the table.</summary>
        public decimal HandsPerHour
        {
            get { return m_HandsPerHour; }
            set { RaisePropertyIFChanged(ref m_HandsPerHour, value, "HandsPerHour"); }
        }

        /// <summary>The table's average pot.</summary>
        public decimal AveragePot
        {
            get { return m_AveragePot; }
            set { RaisePropertyIFChanged(ref m_AveragePot, value, "AveragePot"); }
        }

        /// <summary>Percentage of players that see the flop.</summary>
        public int ViewFlopPercentage
        {
            get { return m_ViewFlopPercentage; }
            set { RaisePropertyIFChanged(ref m_ViewFlopPercentage, value, "ViewFlopPercentage"); }
        }

        /// <summary>Number of observers at the table.</summary>
        public int ObserverCount
        {
            get { return m_ObserverCount; }
            set { RaisePropertyIFChanged(ref m_ObserverCount, value, "ObserverCount"); }
        }

        /// <summary>Currency of the amounts.</summary>
        public CurrencyCode Currency
        {
            get { return m_Currency; }
            set { RaisePropertyIFChanged(ref m_Currency, value, "Currency"); }
        }

        /// <summary>True while the local player is dealt into the current hand.</summary>
        public bool IsEnabled
        {
            get { return m_IsEnabled; }
            set { RaisePropertyIFChanged(ref m_IsEnabled, value, "IsEnabled"); }
        }

        /// <summary>How many times the local player's hands counted for <paramref name="type"/>.</summary>
        public int this[PokerGameStatsType type]
        {
            get
            {
                int count;
                return m_Counts.TryGetValue(type, out count) ? count : 0;
            }
        }

        /// <summary>
        /// Counts the hand that just ended for the local player: dealt, and seen the flop (by blind
        /// posted) when the table's Flopped says the player still held cards at the dealer's flop.
        /// Nothing is counted while disabled; the flag is cleared for the next hand.
        /// </summary>
        public void UpdateStat(PokerTable table)
        {
            if (!IsEnabled || table == null)
                return;

            Count(PokerGameStatsType.HandsDealt);
            PokerPlayer me = table.Me;
            if (me != null && table.Flopped)
            {
                Count(PokerGameStatsType.SawFlopTotal);
                Count(table.PostedSB ? PokerGameStatsType.SawFlopSB : table.PostedBB ? PokerGameStatsType.SawFlopBB : PokerGameStatsType.SawFlopOther);
            }
            IsEnabled = false;
        }

        /// <summary>Clears the local player's counts.</summary>
        public void Reset()
        {
            m_Counts.Clear();
            RaisePropertyChanged("Item[]");
        }

        private void Count(PokerGameStatsType type)
        {
            m_Counts[type] = this[type] + 1;
            RaisePropertyChanged("Item[]");
        }
    }
}
