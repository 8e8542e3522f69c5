/*
 * Represents one table of a tournament as a lobby zone. InitORM takes the table ID from the object
 * path, binds the player list under '/p' and re-reads the owning tournament from the grandparent
 * object; UpdateValues then keeps player and chip counts current. The tournament supplies the
 * title's buy-in, limit and game type and blocks opening once cancelled or complete, and
 * CreateHelper lets the ORM construct headers tied to a tournament.
 */
using System;

using TORRILOR.Game.Common;
using TORRILOR.Localization;
using TORRILOR.Model;
using TORRILOR.Model.ORM;
using TORRILOR.Util.Collections;
using TORRILOR.Util;

namespace TORRILOR.Game.Poker.Headers
{
    public class TournamentTableHeader :
        ZoneHeader
    {
        #region Member Variables...

        /// <summary>
        /// Set by the constructor, then replaced in InitORM; Title and CanOpen both read it.
        /// </summary>
        TournamentHeader    m_Tournament;

        string  m_TableID;
        /// <summary>
        /// Numeric form of m_TableID, 0 when the ID is not a number.
        /// </summary>
        int     m_TableIDAsInt;

        int     m_PlayerCount;                  // Number of players at the table.

        decimal m_MinChips;                     // Minimum amount of chips on the table.
        decimal m_MaxChips;                     // Maximum amount of chips on the table.
        decimal m_TotalChips;                   // Total number of chips on the table.

        ORMBindableList<PlayerInformation> m_PlayerInfo;

        #endregion

        public TournamentTableHeader(TournamentHeader tournament)
            : base(tournament)
        {
            m_Tournament = tournament;

            m_TableID = string.Empty;
            m_TableIDAsInt = 0;

            m_PlayerCount = 0;

            m_MinChips = 0;
            m_MaxChips = 0;
            m_TotalChips = 0;

            m_PlayerInfo = new ORMBindableList<PlayerInformation>();
        }

        #region Properties...

        public string TableID
        {
            get { return m_TableID; }
        }

        public int TableIDAsInt
        {
            get { return m_TableIDAsInt; }
        }

        public int PlayerCount
        {
            get { return m_PlayerCount; }
        }

        public decimal MinChips
        {
            get { return m_MinChips; }
        }

        public decimal MaxChips
        {
            get { return m_MaxChips; }
        }

        public decimal TotalChips
        {
            get { return m_TotalChips; }
        }

        public ReadOnlyBindableList<PlayerInformation> Players
        {
            get { return m_PlayerInfo.ReadOnly; }
        }

        public override void InitORM(string id, IORMEnabled parent, IORMTransaction tx)
        {
            base.InitORM(id, parent, tx);

            // Extract the table ID from the object id.
            m_TableID = ORMHelper.ParseNextIDSegement(id, parent);
            m_TableIDAsInt = 0;
            // TryParse leaves 0 on failure, so "12" gives 12 and a non-numeric ID gives 0; its
            // return value is ignored.
            Int32.TryParse(m_TableID, out m_TableIDAsInt);

            // The tournament comes from the grandparent object, parent.Parent; if that is not a
            // TournamentHeader the field becomes null.
            m_Tournament = parent.Parent as TournamentHeader;
            // Players are bound under this table's path with the '/p' suffix.
            m_PlayerInfo.InitORM(id + "/p", this, tx);
        }

        #endregion

        #region Overrides from TableHeader

        public override string Title
        {
            get
            {
                // Joins the game title, buy-in cost, table ID, limit type and short game type; the
                // cost is formatted without currency conversion.
                return string.Format("{0} {1} {2} : {3} {4} - {5} {6}",
                                     GameHeader.Title,
                                     Translations.ControlTournamentHeader_Title_BuyIn,
                                     FormatUtil.FormatTournamentEntryCost(m_Tournament.Entry, CurrencyFormat.WithoutConversion, false),
                                     Translations.ControlTournamentHeader_Title_Table,
                                     this.TableID,
                                     FormatUtil.FormatLimitType(m_Tournament.Limit),
                                     FormatUtil.FormatShortGameType(m_Tournament.GameType)
                                     );                
            }
        }

        public override bool CanOpen(out TranslatedText failedMessage)
        {
            DebugUtil.AssertNotNull(m_Tournament);

            // A cancelled or finished tournament refuses to open with its own message; otherwise
            // the base zone rules decide.
            if (m_Tournament.IsCancelledOrComplete)
            {
                failedMessage = new TranslatedText(TranslationId.Tournament_Error_FailedToOpenTournamentTable);
                return false;
            }

            return base.CanOpen(out failedMessage);
        }

        public override bool AllowAnonymousUsers
        {
            // Tournament tables are never open to anonymous users.
            get { return false; }
        }

        #endregion

        #region UpdateValues...

        public override void UpdateValues(ORMValueTable values, IORMTransaction tx)
        {
            base.UpdateValues(values, tx);

            ORMHelper.AssignValue(this, "PlayerCount", values, ref m_PlayerCount);
            ORMHelper.AssignValue(this, "MinChips", values, ref m_MinChips);
            ORMHelper.AssignValue(this, "MaxChips", values, ref m_MaxChips);
            // The value key TotChips differs from the property name, so TotalChips is passed
            // explicitly.
            ORMHelper.AssignValue(this, "TotChips", values, ref m_TotalChips, "TotalChips");
        }

        #endregion

        #region CreateHelper...

        public class CreateHelper 
            : IORMCreateHelper<TournamentTableHeader>
        {
            public TournamentHeader Tournament { get; set; }

            public CreateHelper(TournamentHeader tournament)
            {
                this.Tournament = tournament;
            }

            #region IORMCreateHelper<TournamentTableHeader> Members

            /// <summary>
            /// The header starts with the helper's tournament; InitORM may later replace it from
            /// the object path.
            /// </summary>
            public TournamentTableHeader Create()
            {
                return new TournamentTableHeader(Tournament);
            }

            #endregion
        }

        #endregion
    }
}
