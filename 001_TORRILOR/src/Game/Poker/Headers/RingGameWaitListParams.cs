/*
 * Holds the bindable settings describing a ring-game wait list: title, game and limit type, turbo
 * mode, the two player counts, whether a new table would start, and the stake. Each setter goes
 * through RaisePropertyIFChanged with its own property name, so bindings are notified under that
 * exact name.
 */
using TORRILOR.Game.Common;

namespace TORRILOR.Game.Poker.Headers
{
    public class RingGameWaitListParams : WaitListParams
    {
        private string m_Title;
        private PokerGameType m_GameType;
        private PokerLimitType m_LimitType;
        private bool m_bTurboGameMode;
        private int m_MaxPlayers;
        private int m_MinSeatedPlayers;
        private bool m_bWillStartNewTable;
        private StakeRecord m_Stake;

        /// <summary>
        /// The defaults describe parameters not yet filled in: unknown game and limit types, zero
        /// for both player counts, and an empty title. The stake is left null until it is assigned.
        /// </summary>
        public RingGameWaitListParams()
        {
            m_Title = string.Empty;
            m_GameType = PokerGameType.Unknown;
            m_LimitType = PokerLimitType.Unknown;
            m_bTurboGameMode = false;

            m_MaxPlayers = 0;
            m_MinSeatedPlayers = 0;
            // This is the only flag that starts out true. Turbo mode starts false.
            m_bWillStartNewTable = true;
        }

        public string Title
        {
            get { return m_Title; }
            set
            {
                // The field goes by ref so the helper can assign it. The string passed must match
                // the property name for bindings to see the change, and every setter below follows
                // the same pattern.
                RaisePropertyIFChanged<string>(ref m_Title, value, "Title");
            }
        }

        public PokerGameType GameType
        {
            get { return m_GameType; }
            set
            {
                RaisePropertyIFChanged<PokerGameType>(ref m_GameType, value, "GameType");
            }
        }
        public PokerLimitType LimitType
        {
            get { return m_LimitType; }
            set
            {
                RaisePropertyIFChanged<PokerLimitType>(ref m_LimitType, value, "LimitType");
            }
        }

        public bool IsTurboGameMode
        {
            get { return m_bTurboGameMode; }
            set
            {
                RaisePropertyIFChanged<bool>(ref m_bTurboGameMode, value, "IsTurboGameMode");
            }
        }

        public int MaxPlayers
        {
            get { return m_MaxPlayers; }
            set
            {
                RaisePropertyIFChanged<int>(ref m_MaxPlayers, value, "MaxPlayers");
            }
        }

        public int MinSeatedPlayers
        {
            get { return m_MinSeatedPlayers; }
            set
            {
                RaisePropertyIFChanged<int>(ref m_MinSeatedPlayers, value, "MinSeatedPlayers");
            }
        }

        public bool WillStartNewTable
        {
            get { return m_bWillStartNewTable; }
            set
            {
                RaisePropertyIFChanged<bool>(ref m_bWillStartNewTable, value, "WillStartNewTable");
            }
        }

        /// <summary>
        /// The stake has no default and stays null until set. Note that both the property and its
        /// change notification are named StakeRecord, not Stake.
        /// </summary>
        public StakeRecord StakeRecord
        {
            get { return m_Stake; }
            set
            {
                RaisePropertyIFChanged<StakeRecord>(ref m_Stake, value, "StakeRecord");
            }
        }

    }
}
