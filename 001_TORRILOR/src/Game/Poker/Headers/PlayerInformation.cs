using System;
using TORRILOR.Util;
using TORRILOR.Util.Collections;
using TORRILOR.Model.ORM;
using TORRILOR.Game.Common;
using TORRILOR.Localization;
using TORRILOR.Service;
using TORRILOR.Lobby;

namespace TORRILOR.Game.Poker.Headers
{
    /// <summary>
    /// Represents a player, yo.
    /// </summary>
    public class PlayerInformation : ORMBase
    {
        private static PlayerInformationWatcher s_Watcher;

        static PlayerInformation()
        {
            // Order: players with a place come after those without; among placed, lower place
            // first. Unplaced players with a rank come before unranked ones, lower rank first.
            // Ties fall back to a case-insensitive nickname compare.
            RankComparer = new Comparison<PlayerInformation>(delegate(PlayerInformation x, PlayerInformation y)
                {
                    // x.HasPlace => y.HasPlace
                    if (x.HasPlace)
                    {
                        if (y.HasPlace)
                            return x.Place.CompareTo(y.Place);
                        else
                            return 1;
                    }
                    else if (y.HasPlace)
                    {
                        // x == !y.HasPlace && y == y.HasPlace
                        return -1;
                    }

                    // x == !y.HasPlace && y == !y.HasPlace
                    if (x.HasRank)
                    {
                        if (y.HasRank)
                            return x.Rank.CompareTo(y.Rank);
                        else
                            return -1;
                    }
                    else if (y.HasRank)
                    {
                        return 1;
                    }

                    return String.Compare(x.NickName, y.NickName, true, System.Globalization.CultureInfo.InvariantCulture);
                }
                );

            // Created after RankComparer; every instance registers with this watcher from its
            // constructor, so IsMe follows login changes.
            s_Watcher = new PlayerInformationWatcher();
        }

        public static readonly Comparison<PlayerInformation> RankComparer;

        private string m_NickName;
        private string m_City;
        private int m_Place;
        private int m_Rank;
        private int m_Table;

        private Money m_Chips;
        private bool m_IsBye;
        private bool m_IsCelebrity;
        private bool m_IsMe;
        private PlayerStatus m_Status;

        /// <summary>
        /// Creates an empty PlayerInformation item
        /// </summary>
        public PlayerInformation()
        {
            m_NickName = String.Empty;
            m_City = String.Empty;
            // Place 0 and rank -1 mean none, matching HasPlace and HasRank, which need values
            // above zero. Table -1 means unseated.
            m_Chips = new Money(CurrencyCode.Unknown, 0);
            m_Place = 0;
            m_Rank = -1;
            m_IsBye = false;
            m_IsCelebrity = false;
            m_IsMe = false;

            m_Status = PlayerStatus.Playing;

            m_Table = -1;

            s_Watcher.Add(this);
        }

        public static PlayerInformationWatcher PlayerInformationWatcher
        {
            get { return s_Watcher; }
        }

        public override void InitORM(string id, IORMEnabled parent, IORMTransaction tx)
        {
            base.InitORM(id, parent, tx);

            // The nickname is taken from the ORM id, so it is fixed once the object is
            // initialised.
            m_NickName = ORMHelper.ParseNextIDSegement(id, parent);

            CurrencyCode gameCurrency = CurrencyCode.Unknown;
            // Chips take the currency of the game header two levels up; otherwise they stay
            // Unknown.
            if (Parent != null && Parent.Parent is PokerGameHeader)
                gameCurrency = ((PokerGameHeader)Parent.Parent).Currency;

            m_Chips = new Money(gameCurrency, 0);

            GameLobby lobby = ServiceLocator.Get<GameLobby>();
            // Case-sensitive match against the logged-in user; false whenever nobody is logged in.
            this.IsMe = lobby.IsLoggedIn && lobby.User.NickName.MatchTextAndCase(NickName);
        }

        /// <summary>
        /// Short name of the player.
        /// </summary>
        public string NickName
        {
            get { return m_NickName; }
        }

        /// <summary>
        /// The city where the player lives.
        /// </summary>
        public string City
        {
            get { return m_City; }
        }

        /// <summary>
        /// The amount of chips the player has.
        /// </summary>
        public Money Chips
        {
            get { return m_Chips; }
        }

        /// <summary>
        /// Whether this player has a bye.
        /// </summary>
        public bool IsBye
        {
            get { return m_IsBye; }

        }

        /// <summary>
        /// Whether this player has the CELEBRITY flag.
        /// </summary>
        public bool IsCelebrity
        {
            get { return m_IsCelebrity; }
        }

        /// <summary>
        /// Whether this player is me.
        /// </summary>
        public bool IsMe
        {
            get { return m_IsMe; }
            internal set
            {
                RaisePropertyIFChanged<bool>(ref m_IsMe, value, "IsMe");
            }
        }

        /// <summary>
        /// Whether this player has a place asigned.
        /// </summary>
        public bool HasPlace
        {
            get { return m_Place > 0; }
        }
        /// <summary>
        /// Whether this player has a rank
        /// </summary>
        public bool HasRank
        {
            get { return (m_Rank > 0); }
        }
        /// <summary>
        /// The place of this player.
        /// </summary>
        public int Place
        {
            get { return m_Place; }
        }
        /// <summary>
        /// The rank of this player.
        /// </summary>
        public int Rank
        {
            get { return m_Rank; }
        }


        /// <summary>
        /// The status this player has, relating to any game.
        /// </summary>
        public PlayerStatus Status
        {
            get { return m_Status; }
            internal set { m_Status = value; }
        }

        /// <summary>
        /// The table number this player is seated on.
        /// </summary>
        public int Table
        {
            get { return m_Table; }
        }

        /// <summary>
        /// Interpret the values from the server.
        /// </summary>
        /// <param name="values">The values from the server.</param>
        public override void UpdateValues(ORMValueTable values, IORMTransaction tx)
        {
            base.UpdateValues(values, tx);

            // Without a parent there is no way to tell ring-game from tournament data, so nothing
            // is read.
            if (Parent == null)
                return;

            // Ring-game players report City and Money; tournament players report ChipCount, Rank,
            // Place, Bye and TableID. Money is rebuilt to keep the currency from InitORM.
            if (Parent.Parent is RingGameHeader)
            {
                // this is a generic zone header - update player info dynamically

                ORMHelper.AssignValue<string>(this, "City", values, ref m_City);

                decimal p = default(decimal);
                if (ORMHelper.AssignValue<decimal>(this, "Money", values, ref p, "Money"))
                {
                    m_Chips = new Money(m_Chips.Currency, p);
                    RaisePropertyChanged("Chips");
                }
            }
            else
            {
                // tournament table defines its own values to track

                decimal p = default(decimal);

                if (ORMHelper.AssignValue<decimal>(this, "ChipCount", values, ref p, "ChipCount"))
                {
                    m_Chips = new Money(m_Chips.Currency, p);
                    RaisePropertyChanged("Chips");
                }
                ORMHelper.AssignValue<int>(this, "Rank", values, ref m_Rank);
                ORMHelper.AssignValue<int>(this, "Place", values, ref m_Place);
                ORMHelper.AssignValue<bool>(this, "Bye", values, ref m_IsBye);

                ORMHelper.AssignValue<int>(this, "TableID", values, ref m_Table);
            }
        }
    }
}
