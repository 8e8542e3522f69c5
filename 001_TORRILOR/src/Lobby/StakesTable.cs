using System;
using System.Collections.Generic;
using TORRILOR.Game.Common;
using TORRILOR.Game.Poker.Headers;
using TORRILOR.Model;
using TORRILOR.Util.Collections;

namespace TORRILOR.Lobby
{
    /// <summary>
    /// The distinct stakes of a set of ring games, kept in ascending order.
    /// </summary>
    public class StakesTable
    {
        private readonly BindableList<StakeRecord> m_Items = new BindableList<StakeRecord>(true);

        /// <summary>
        /// The stakes, ascending.
        /// </summary>
        public BindableList<StakeRecord> Items
        {
            get { return m_Items; }
        }

        /// <summary>
        /// Starts a batch of changes; change notifications wait for EndUpdate.
        /// </summary>
        public void BeginUpdate()
        {
            m_Items.BeginUpdate();
        }

        /// <summary>
        /// Ends a batch of changes begun with BeginUpdate.
        /// </summary>
        public void EndUpdate()
        {
            m_Items.EndUpdate();
        }

        /// <summary>
        /// Removes every stake.
        /// </summary>
        public void Clear()
        {
            m_Items.Clear();
        }

        /// <summary>
        /// Adds the stakes of a ring game header when they are not listed yet; other headers are
        /// ignored.
        /// </summary>
        public void Update(GameHeader header)
        {
            RingGameHeader ring = header as RingGameHeader;
            if (ring == null || ring.Stakes == null)
            {
                return;
            }

            StakeRecord stake = ring.Stakes.ToStakeRecord();
            int index = 0;
            while (index < m_Items.Count)
            {
                StakeRecord item = m_Items[index];
                if (item.Currency == stake.Currency && item.Low == stake.Low && item.High == stake.High && item.Ante == stake.Ante)
                {
                    return;
                }
                if (item.CompareTo(stake) > 0)
                {
                    break;
                }
                index++;
            }
            m_Items.Insert(index, stake);
        }

        /// <summary>
        /// Adds the stakes of every game the predicate accepts.
        /// </summary>
        public void Update(IEnumerable<GameHeader> games, Func<GameHeader, bool> include)
        {
            if (games == null)
            {
                return;
            }
            foreach (GameHeader header in games)
            {
                if (include == null || include(header))
                {
                    Update(header);
                }
            }
        }

        /// <summary>
        /// The listed stake with these amounts in this currency, or StakeRecord.Null.
        /// </summary>
        public StakeRecord Find(CurrencyCode currency, decimal low, decimal high, decimal ante)
        {
            foreach (StakeRecord item in m_Items)
            {
                if (item.Currency == currency && item.Low == low && item.High == high && item.Ante == ante)
                {
                    return item;
                }
            }
            return StakeRecord.Null;
        }
    }
}
