using System.Collections.Generic;
using TORRILOR.Game.Poker.Controllers;
using TORRILOR.Util;
using TORRILOR.Util.Collections;

namespace TORRILOR.Game.Poker.Zones
{
    /// <summary>
    /// The tournament figures a table shows: rank, blind levels, players and the ranking window
    /// the server last sent.
    /// </summary>
    public class TournamentStatisics : BindableObject
    {
        private readonly BindableList<TournamentPlayerInfo> m_Players = new BindableList<TournamentPlayerInfo>(true);
        private string m_CurrentRank = string.Empty;
        private string m_CurrentLevel = string.Empty;
        private string m_NextLevel = string.Empty;
        private string m_LevelsGoUpIn = string.Empty;
        private string m_ActivePlayers = string.Empty;
        private string m_BreakText = string.Empty;
        private string m_NextBreakIn = string.Empty;

        /// <summary>The local player's place, formatted.</summary>
        public string CurrentRank { get { return m_CurrentRank; } set { RaisePropertyIFChanged(ref m_CurrentRank, value, "CurrentRank"); } }
        /// <summary>Current blind level, "small/big".</summary>
        public string CurrentLevel { get { return m_CurrentLevel; } set { RaisePropertyIFChanged(ref m_CurrentLevel, value, "CurrentLevel"); } }
        /// <summary>Next blind level.</summary>
        public string NextLevel { get { return m_NextLevel; } set { RaisePropertyIFChanged(ref m_NextLevel, value, "NextLevel"); } }
        /// <summary>Time until the blinds go up, formatted.</summary>
        public string LevelsGoUpIn { get { return m_LevelsGoUpIn; } set { RaisePropertyIFChanged(ref m_LevelsGoUpIn, value, "LevelsGoUpIn"); } }
        /// <summary>"active/total" players.</summary>
        public string ActivePlayers { get { return m_ActivePlayers; } set { RaisePropertyIFChanged(ref m_ActivePlayers, value, "ActivePlayers"); } }
        /// <summary>Label of the break line.</summary>
        public string BreakText { get { return m_BreakText; } set { RaisePropertyIFChanged(ref m_BreakText, value, "BreakText"); } }
        /// <summary>Time until the next break, formatted.</summary>
        public string NextBreakIn { get { return m_NextBreakIn; } set { RaisePropertyIFChanged(ref m_NextBreakIn, value, "NextBreakIn"); } }

        /// <summary>The ranking window, ordered by rank.</summary>
        public BindableList<TournamentPlayerInfo> Players { get { return m_Players; } }

        /// <summary>
        /// Replaces the ranking window with the players ranked topIndex..bottomIndex.
        /// </summary>
        public void UpdatePlayerList(int topIndex, int bottomIndex, List<TournamentPlayerInfo> playerInfo)
        {
            m_Players.BeginUpdate();
            try
            {
                m_Players.Clear();
                if (playerInfo == null)
                    return;
                foreach (TournamentPlayerInfo info in playerInfo)
                {
                    if (info.Rank >= topIndex && (bottomIndex < topIndex || info.Rank <= bottomIndex))
                        m_Players.Add(info);
                }
            }
            finally
            {
                m_Players.EndUpdate();
            }
        }
    }
}
