using System;
using System.Linq;

using TORRILOR.Game.Common;
using TORRILOR.Model;
using TORRILOR.Model.ORM;
using TORRILOR.Util.Collections;

namespace TORRILOR.Game.Poker.Headers
{
    /// <summary>
    /// Ring Game header contains the table information that is broadcasted on the
    /// Lobby Monitor.
    /// </summary>
    [System.Diagnostics.DebuggerDisplay("{Title}  {Stakes}")]
    public sealed class RingGameHeader
        : PokerGameHeader
    {
        #region Member Variables...

        /// <summary>
        /// m_TableID holds this value until the first update supplies a table id.
        /// </summary>
        public const int INVALID_TABLEID = -1;

        // Raw Monitor Data from MCPCore...
        private int m_TableID;					// The number of the table.

        private string m_TableName;				// This is a very user friendly name for the table which is something like NewbieLand
        private float m_FlopPerc;               // This is the ratio of players playing at the table who have seen the flop.
        private decimal m_AvgPot;				// This is the average POT of the current players on the table.
        private decimal m_Hands;					// This is the number of hands per hour that are being played at the table.  This is actually the number of flops that MCP thinks the table is doing (Hands played).

        private int m_PlayersPlaying;			// This is the number of players actually seated at the table.  This is not the number of people waiting on the wait list.
        private int m_PlayersWaiting;			// This is the number of players that are waiting at the table for a seat to open up if the table is not currently acceptings buy-ins?
        private bool m_bShared;					// This flag determines if we are going to get the players hole cards and if we are creating our own deck.

        private bool m_bFoldOrAllIn;		// True if the table is fold or all in.

        private decimal m_MinBuyIn;				// The minimum amount that the table will let a player bring to the table.
        private decimal m_MaxBuyIn;				// The maximum amount that the table will let a player bring to the table.

        private Stake m_Stakes;                 // Store structured stakes info.
        private DisplayInfo m_DisplayInfo;      // Text / Color info.
        private readonly ORMBindableList<PlayerInformation> m_PlayerList;
        private readonly ORMBindableList<WaitListPlayerInformation> m_WaitList;

        // Other data...
        private RingGameTableHeader m_DefArea;

        #endregion

        public RingGameHeader()
        {
            m_TableID = INVALID_TABLEID;

            Currency = CurrencyCode.Unknown;
            m_TableName = string.Empty;
            // The stakes start at zero in Crd until the monitor data arrives.
            m_Stakes = new Stake(0, 0, CurrencyCode.Crd);

            m_FlopPerc = 0;
            m_AvgPot = 0;
            m_Hands = 0;
            m_MaxSeats = 0;
            m_PlayersPlaying = 0;
            m_PlayersWaiting = 0;
            m_bShared = true;
            m_bFoldOrAllIn = false;

            m_DisplayInfo = new DisplayInfo();
            m_DisplayInfo.Weight = "Normal";
            // -1 in RawColorRGB marks the default color.
            m_DisplayInfo.RawColorRGB = -1;
            m_PlayerList = new ORMBindableList<PlayerInformation>();
            m_WaitList = new ORMBindableList<WaitListPlayerInformation>();
        }

        #region Properties...

        public int TableID
        {
            get { return m_TableID; }
        }

        public string TableName
        {
            get { return m_TableName; }
        }

        public Stake Stakes
        {
            get { return m_Stakes; }
        }

        public float FlopPercentage
        {
            get { return m_FlopPerc; }
        }

        public decimal AveragePot
        {
            get { return m_AvgPot; }
        }

        public decimal HandsPerHour
        {
            get { return m_Hands; }
        }

        public int PlayersPlaying
        {
            get 
            {
                // Changes to MaxSeats may arrive late when a player is joining, so
                // PlayersPlaying can briefly exceed MaxSeats.
                return Math.Min(m_PlayersPlaying, MaxSeats); 
            }
        }

        /// <summary>
        /// Full also when MaxSeats is 0, as it is before the first update, because 0 &gt;= 0.
        /// </summary>
        public bool IsTableFull
        {
            get { return PlayersPlaying >= MaxSeats; }
        }

        public int PlayersWaiting
        {
            get { return m_PlayersWaiting; }
        }

        public bool IsShared
        {
            get { return m_bShared; }
        }

        public bool IsFoldOrAllIn
        {
            get { return m_bFoldOrAllIn; }
        }

        public decimal MinBuyIn
        {
            get { return m_MinBuyIn; }
        }

        public decimal MaxBuyIn
        {
            get { return m_MaxBuyIn; }
        }

        public DisplayInfo DisplayInfo
        {
            get { return m_DisplayInfo; }
        }

        /// <summary>
        /// Linear scan of the seated players, looking for the current user.
        /// </summary>
        public bool IsUserInTable
        {
            get
            {
                foreach (PlayerInformation playerInfo in PlayerList)
                {
                    if (playerInfo.IsMe)
                        return true;
                }

                return false;
            }
        }

        public ReadOnlyBindableList<PlayerInformation> PlayerList
        {
            get { return m_PlayerList.ReadOnly; }
        }

        public ReadOnlyBindableList<WaitListPlayerInformation> WaitList
        {
            get { return m_WaitList.ReadOnly; }
        }

        #endregion

        #region Overrides from TableHeader

        public override string Title
        {
            get
            {
                return string.Format("{0}: {1} [{2}] - {3} {4}",
                                     Localization.Translations.RingGameHeader_Title_RingGame,
                                     this.TableID,
                                     this.TableName,
                                     Util.FormatUtil.FormatLimitType(this.Limit),
                                     Util.FormatUtil.FormatShortGameType(this.GameType));
            }
        }

        public override ZoneHeader DefaultZone
        {
            get { return m_DefArea; }
        }

        /// <summary>
        /// Ring games have no registration zone, so this is always null.
        /// </summary>
        public override RegistrationZoneHeader RegistrationZone
        {
            get { return null; }
        }
        #endregion

        #region UpdateValues...

        public override void InitORM(string id, IORMEnabled parent, IORMTransaction tx)
        {
            base.InitORM(id, parent, tx);

            m_PlayerList.InitORM(id + "/Players", this, tx);
            m_WaitList.InitORM(id + "/WaitList", this, tx);

            // The default zone is created here rather than in the constructor, so it exists only
            // after InitORM and DefaultZone is null before that.
            m_DefArea = new RingGameTableHeader(this);
            m_DefArea.InitORM(id + "/RINGGAMETABLEZONE", this, tx);
        }

        public override void UpdateValues(ORMValueTable values, IORMTransaction tx)
        {
            base.UpdateValues(values, tx);

            ORMHelper.AssignValue(this, "TableID", values, ref m_TableID);
            // The currency arrives as a code and is mapped through the currency converter.
            ORMHelper.AssignValue(this, "Currency", values, ref m_Currency, "Currency", false, true, EnumConverters.CurrencyCodeConverter);
            ORMHelper.AssignValue(this, "TableName", values, ref m_TableName);            
            // Stakes parse their own fields out of the same value table.
            m_Stakes.UpdateValues(values);
            ORMHelper.AssignValue<PokerLimitType>(this, "LimitType", values, ref m_Limit, "LimitType", false, true, EnumConverters.PokerLimitTypeConverter);            
            ORMHelper.AssignValue(this, "ViewFlopPerc", values, ref m_FlopPerc);
            ORMHelper.AssignValue(this, "AvgPot", values, ref m_AvgPot);
            ORMHelper.AssignValue(this, "HandsPerHour", values, ref m_Hands);
            ORMHelper.AssignValue(this, "MinBuyIn", values, ref m_MinBuyIn);
            ORMHelper.AssignValue(this, "MaxBuyIn", values, ref m_MaxBuyIn);

            // MaxSeats + PlayersPlaying determines the value of the "IsTableFull" property.
            if (ORMHelper.AssignValue(this, "MaxSeats", values, ref m_MaxSeats) |
                ORMHelper.AssignValue(this, "PlayersPlaying", values, ref m_PlayersPlaying))
            {
                RaisePropertyChanged("IsTableFull");
            }

            ORMHelper.AssignValue(this, "PlayersWaiting", values, ref m_PlayersWaiting);
            ORMHelper.AssignValue(this, "Shared", values, ref m_bShared, "IsShared");
            ORMHelper.AssignValue(this, "Turbo", values, ref m_bTurbo, "IsTurbo");
            ORMHelper.AssignValue(this, "GameTypeID", values, ref m_GameType, "GameType", false, true, EnumConverters.PokerGameTypeConverter);
            ORMHelper.AssignValue(this, "AllInFold", values, ref m_bFoldOrAllIn, "IsFoldOrAllIn");
 
            // Parse display style and colors.
            string sWeight = string.Empty;
            // DisplayInfo is treated as a value that is copied, changed and stored back, then
            // announced under the name "DisplayInfo".
            if (ORMHelper.AssignValue(this, "DisplayStyle", values, ref sWeight, "DisplayInfo", false, false))
            {
                DisplayInfo info = m_DisplayInfo;
                // A missing or empty style falls back to "Normal".
                info.Weight = (string.IsNullOrEmpty(sWeight)) ? "Normal" : sWeight;
                m_DisplayInfo = info;

                RaisePropertyChanged("DisplayInfo");
            }

            int color = -1;
            if (ORMHelper.AssignValue(this, "DisplayColor", values, ref color, "DisplayInfo", false, false))
            {
                DisplayInfo info = m_DisplayInfo;
                // A color of 0 from the server is stored as -1, the same default as a color that
                // was never set.
                if (color == 0)
                {
                    info.RawColorRGB = -1;
                }
                else
                {
                    info.RawColorRGB = color;
                }
                m_DisplayInfo = info;

                RaisePropertyChanged("DisplayInfo");
            }
        }

        #endregion
    }
}
