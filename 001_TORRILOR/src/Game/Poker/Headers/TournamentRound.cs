using TORRILOR.Model.ORM;
using TORRILOR.Util.Collections;
using TORRILOR.Util;

namespace TORRILOR.Game.Poker.Headers
{
    /// <summary>
    /// Statistics for one tournament level, filled from monitor updates, together with the blinds
    /// for that level.
    /// </summary>
    public class TournamentRound
        : ORMBase
    {
        private TournamentHeader m_Tournament;	// A tournament contains a list of rounds
        private decimal m_ChipCount;			// The amount of chips in play this round
        private int		m_PlayerCount;			// The number of players still alive in this round
        private int		m_Level;				// Tournament level
        private ORMBindableList<TournamentBlind> m_Blinds;
        
        public TournamentRound(TournamentHeader tournament)
        {
            m_Tournament = tournament;
            m_ChipCount = 0M;
            m_PlayerCount = 0;
            m_Level = 0;
            // The blinds list is created with the tournament as its owner, before the tournament
            // is known through InitORM.
            m_Blinds = new ORMBindableList<TournamentBlind>(m_Tournament);
        }

        public int Level                                // Tournament level
        {
            get { return m_Level; }
        }

        public decimal ChipCount                        // The amount of chips in play this round
        {
            get { return m_ChipCount; }
        }

        public int PlayerCount                          // The number of players still alive in this round
        {
            get { return m_PlayerCount; }
        }

        public ReadOnlyBindableList<TournamentBlind> Blinds
        {
            get { return m_Blinds.ReadOnly; }
        }

        public override void InitORM(string id, IORMEnabled parent, IORMTransaction tx)
        {
            base.InitORM(id, parent, tx);

            // Read the lvl number.
            this.m_Level = ConvertUtil.ToIntInvariant(ORMHelper.ParseNextIDSegement(id, parent), -1);
            // -1 is the fallback when the id segment does not parse as an integer, so this assert
            // catches a malformed id.
            DebugUtil.AssertNotEquals(m_Level, -1);

            // The blinds live under the round's id plus "/Blinds" and are refreshed at once inside
            // the same transaction.
            m_Blinds.InitORM(id + "/Blinds", this, tx);
            tx.Refresh(m_Blinds);
        }

        public override void UpdateValues(ORMValueTable values, IORMTransaction tx)
        {
            base.UpdateValues(values, tx);

            ORMHelper.AssignValue(this, "PlayerCount", values, ref m_PlayerCount, "PlayerCount");
            ORMHelper.AssignValue(this, "ChipCount", values, ref m_ChipCount, "ChipCount");
        }
    }
}
