using System;
using System.Collections.Generic;

using TORRILOR.Game.Common;
using TORRILOR.Game.Poker;
using TORRILOR.Model;
using TORRILOR.Model.ORM;
using TORRILOR.Service;
using TORRILOR.Util;
using TORRILOR.Util.Collections;


namespace TORRILOR.Game.Poker.Headers
{
    /// <summary>
    /// details about an addon for a tournament event
    /// </summary>
    public class TournamentAddon : TournamentEntryBase, IEquatable<TournamentAddon>, IComparable<TournamentAddon>
    {
        /// <summary>
        /// ctor
        /// </summary>
        public TournamentAddon()
        {
            // By default there is no cost or fee and one addon of at most one unit.
            m_AddonCost = 0;
            m_AddonFee = 0;
            m_AddonMaxAmount = 1;
            m_AddonMaxCount = 1;
        }

        /// <summary>
        /// cost of the addon
        /// </summary>
        public decimal AddonCost
        {
            get { return m_AddonCost; }
            protected set { m_AddonCost = value; }
        }
        private decimal m_AddonCost;

        /// <summary>
        /// fee for the addon
        /// </summary>
        public decimal AddonFee
        {
            get { return m_AddonFee; }
            protected set { m_AddonFee = value; }
        }
        private decimal m_AddonFee;

        /// <summary>
        /// maximum value of the addon chips allowed
        /// </summary>
        public int AddonMaxAmount
        {
            get { return m_AddonMaxAmount; }
            protected set { m_AddonMaxAmount = value; }
        }
        private int m_AddonMaxAmount;

        /// <summary>
        /// max number of addons a player can buy
        /// </summary>
        public int AddonMaxCount
        {
            get { return m_AddonMaxCount; }
            protected set { m_AddonMaxCount = value; }
        }
        private int m_AddonMaxCount;


        /// <summary>
        /// total cost of the addon, including fee
        /// </summary>
        public override decimal TotalCost
        {
            // The total is the cost plus the fee; for example, 5.00 + 0.50 gives 5.50.
            get { return AddonCost + AddonFee; }
        }


        /// <summary>
        /// returns display text for this instance
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            return FormatUtil.FormatTournamentAddonCost(this, CurrencyFormat.WithoutConversion);
        }

        /// <summary>
        /// updates with values from database
        /// </summary>
        /// <param name="values"></param>
        /// <returns></returns>
        public override bool UpdateValues(ORMValueTable values)
        {
            // The result is true if the base update or any assignment here reported true.
            bool ret = base.UpdateValues(values);
            try
            {
                // Change notices are switched off while the fields are assigned as a batch. The
                // finally block switches them back on even if an assignment throws.
                EnableChangeNotifies(false, true);

                ret |= ORMHelper.AssignValue(this, "AddonCost", values, ref m_AddonCost, "AddonCost", false, true);
                ret |= ORMHelper.AssignValue(this, "AddonFee", values, ref m_AddonFee, "AddonFee", false, true);
                ret |= ORMHelper.AssignValue(this, "AddonMaxAmount", values, ref m_AddonMaxAmount, "AddonMaxAmount", false, true);
                ret |= ORMHelper.AssignValue(this, "AddonMaxCount", values, ref m_AddonMaxCount, "m_AddonMaxCount", false, true);

                return ret;
            }
            finally
            {
                EnableChangeNotifies(true, false);
            }
        }


        /// <summary>
        /// true if equal
        /// </summary>
        /// <param name="other"></param>
        /// <returns></returns>
        public bool Equals(TournamentAddon other)
        {
            if (other == null)
            {
                return false;
            }

            return 
                AddonCost == other.AddonCost &&
                AddonFee == other.AddonFee &&
                AddonMaxAmount == other.AddonMaxAmount &&
                EntryType == other.EntryType &&
                Currency == other.Currency &&
                EntryGoldChips == other.EntryGoldChips &&
                EntryGoldCards == other.EntryGoldCards;
        }

        /// <summary>
        /// compares ..
        /// </summary>
        /// <param name="other"></param>
        /// <returns></returns>
        public int CompareTo(TournamentAddon other)
        {
            if (Equals(other))
            {
                return 0;
            }

            if (EntryType != other.EntryType)
            {
                // flat entries can't be equal so we'll put in order of 
                // least to greatest.  essentially, entries like these pay the sv... not game play.
                //
                if ((byte)EntryType > (byte)other.EntryType)
                {
                    return 1;
                }

                return -1;
            }

            switch (EntryType)
            {
                case EntryType.TICKETCASH:
                case EntryType.CASH:
                    {
                        // Here XXX sorts before any other currency, and any two currencies that
                        // both differ from XXX compare by their codes. Costs are compared
                        // without conversion.
                        if (Currency != other.Currency)
                        {
                            return CompareCurrency(other);
                        }

                        // Equal totals that are not Equals give -1, never 0.
                        if (TotalCost > other.TotalCost)
                        {
                            return 1;
                        }

                        return -1;
                    }

                case EntryType.CAKESLICES:
                    {
                        if (EntryGoldChips != other.EntryGoldChips)
                        {
                            if (EntryGoldChips > other.EntryGoldChips)
                            {
                                return 1;
                            }

                            return -1;
                        }

                        // Equal gold chip costs compare as 0 even when other fields differ.
                        return 0;
                    }
            }

            // Any other entry type compares as greater.
            return 1;
        }
    }

    /// <summary>
    /// details about a tournament blind level
    /// </summary>
    public class TournamentBlind : ORMBase
    {
        /// <summary>
        /// ctor
        /// </summary>
        /// <param name="tournament"></param>
        public TournamentBlind(TournamentHeader tournament)
        {
            DebugUtil.AssertNotNull(tournament);
                        
            m_Level = 0;
            m_Tournament = tournament;
            // The stake starts at zero in the tournament's currency. The tournament must not be
            // null, because its currency is read here.
            m_Stake = new Stake(decimal.Zero, decimal.Zero, m_Tournament.Currency);
        }


        /// <summary>
        /// level
        /// </summary>
        public int Level
        {
            get { return m_Level; }
        }
        private int m_Level;

        /// <summary>
        /// blind stake details
        /// </summary>
        public Stake Stake
        {
            get { return m_Stake; }
        }
        private Stake m_Stake;
        

        /// <summary>
        /// initializes this instance
        /// </summary>
        /// <param name="id"></param>
        /// <param name="parent"></param>
        /// <param name="tx"></param>
        public override void InitORM(string id, IORMEnabled parent, IORMTransaction tx)
        {
            base.InitORM(id, parent, tx);

            // The level number comes from the id segment. -1 marks an unreadable segment, which
            // the assert reports.
            m_Level = ConvertUtil.ToIntInvariant( ORMHelper.ParseNextIDSegement(id, parent), -1);

            DebugUtil.AssertNotEquals(m_Level, -1);
        }


        /// <summary>
        /// updates state with values from database
        /// </summary>
        /// <param name="values"></param>
        /// <param name="tx"></param>
        public override void UpdateValues(ORMValueTable values, IORMTransaction tx)
        {
            base.UpdateValues(values, tx);

            // d is shared by all four reads. A stake field is written only when its assignment
            // returns true, so a missing column leaves that stake value unchanged.
            decimal d;
            d = decimal.Zero;

            if (ORMHelper.AssignValue(this, "Ante", values, ref d, "Ante", false, false))
            {
                m_Stake.Ante = d;
            }

            if (ORMHelper.AssignValue(this, "HiStake", values, ref d, "HiStake", false, false))
            {
                m_Stake.High = d;
            }

            if (ORMHelper.AssignValue(this, "LoStake", values, ref d, "LoStake", false, false))
            {
                m_Stake.Low = d;
            }

            if (ORMHelper.AssignValue(this, "SmallBlind", values, ref d, "SmallBlind", false, false))
            {
                m_Stake.SmallBlind = d;
            }
        }

        
        /// <summary>
        /// parent tournament
        /// </summary>
        private TournamentHeader m_Tournament;
    }


    /// <summary>
    /// manages a list of DynamicPayoutLevel instances
    /// </summary>
    public class TournamentDynamicPayout : ORMBindableList<DynamicPayoutLevel>
    {
        /// <summary>
        /// ctor
        /// </summary>
        public TournamentDynamicPayout() : this(0)
        { }

        /// <summary>
        /// ctor
        /// </summary>
        /// <param name="psid"></param>
        public TournamentDynamicPayout(int psid)
        {
            m_PSID = psid;
        }


        /// <summary>
        /// the prize set id related to this payout.
        /// </summary>
        public int PSID
        {
            get { return m_PSID; }
            internal set { m_PSID = value; }
        }
        private int m_PSID;
        

        /// <summary>
        /// initializes this instance
        /// </summary>
        /// <param name="id"></param>
        /// <param name="parent"></param>
        /// <param name="tx"></param>
        public override void InitORM(string id, IORMEnabled parent, IORMTransaction tx)
        {
            base.InitORM(id, parent, tx);
            // The prize set id is parsed from the next segment of the ORM id. An unreadable
            // segment gives -1, which the assert reports.
            m_PSID = ConvertUtil.ToIntInvariant(ORMHelper.ParseNextIDSegement(id, parent), -1);
            DebugUtil.Assert(m_PSID > -1, "unexpected value");

            // The transaction is asked to refresh this list right after its id is known.
            tx.Refresh(this);
        }

        /// <summary>
        /// updates state with the supplied values
        /// </summary>
        /// <param name="values"></param>
        /// <param name="tx"></param>
        public override void UpdateValues(ORMValueTable values, IORMTransaction tx)
        {
            base.UpdateValues(values, tx);

            ORMHelper.AssignValue(this, "PSID", values, ref m_PSID, "PSID", false, true);
        }


        /// <summary>
        /// Minimums are recomputed after every batch update, so they follow levels that were added
        /// or changed during that batch.
        /// </summary>
        public override void  EndUpdate()
        {
            base.EndUpdate();

            CalculatePayoutLevelMinPlayers();
        }

        /// <summary>
        /// Levels are sorted by MaxPlayers, and each level's MinPlayers becomes the previous
        /// level's MaxPlayers + 1. The first level starts at 0. For example, maxima 10, 20 and 50
        /// give the ranges 0-10, 11-20 and 21-50. A duplicate maximum yields an empty range, with
        /// min greater than max.
        /// </summary>
        private void CalculatePayoutLevelMinPlayers()
        {
            Sort(DynamicPayoutLevelComparer.Instance);

            int maxPlayers = -1;
            for (int i = 0; i < Count; i++)
            {
                this[i].MinPlayers = maxPlayers + 1;
                maxPlayers = this[i].MaxPlayers;
            }
        }


        /// <summary>
        /// returns the payout level for the supplied number of players
        /// </summary>
        /// <param name="players"></param>
        /// <returns></returns>
        public DynamicPayoutLevel GetCurrentLevel(int players)
        {
            // The first level whose range contains the count is returned. This gives null for an
            // empty list or a count above the highest MaxPlayers.
            DynamicPayoutLevel ret = null;

            foreach (DynamicPayoutLevel payout in this)
            {
                if (payout.MinPlayers <= players && players <= payout.MaxPlayers)
                {
                    ret = payout;
                    break;
                }
            }

            return ret;
        }


        /// <summary>
        /// Two payouts are equal when their PSID matches, whatever levels they hold. GetHashCode
        /// uses the same key so hashing stays consistent with Equals.
        /// </summary>
        public override bool Equals(object obj)
        {
            TournamentDynamicPayout other = obj as TournamentDynamicPayout;
            if (other != null)
            {
                if (other.PSID == this.PSID)
                {
                    return true;
                }
            }

            return false;
        }

        public override int GetHashCode()
        {
            return PSID.GetHashCode();
        }
    }

    /// <summary>
    /// represents a dynamic payout level, which is a manageable list of prize ranges for point multipliers
    /// </summary>
    public class DynamicPayoutLevel : ORMBindableList<DynamicPayoutPrizeRange>
    {
        /// <summary>
        /// ctor
        /// </summary>
        public DynamicPayoutLevel()
        {
            m_MaxPlayers = 0;
            m_MinPlayers = 0;
            m_PlacesPaid = 0;
        }


        /// <summary>
        /// rank upper bound for this payout die
        /// </summary>
        public int MaxPlayers
        {
            get { return m_MaxPlayers; }
        }
        private int m_MaxPlayers;

        /// <summary>
        /// rank lower boundf or this payout die
        /// </summary>
        public int MinPlayers
        {
            get { return m_MinPlayers; }
            internal set { m_MinPlayers = value; }
        }
        private int m_MinPlayers;

        /// <summary>
        /// the number of places paid related to this payout level
        /// </summary>
        public int PlacesPaid
        {
            get { return m_PlacesPaid; }
        }
        private int m_PlacesPaid;


        /// <summary>
        /// initializes this instance
        /// </summary>
        /// <param name="id"></param>
        /// <param name="parent"></param>
        /// <param name="tx"></param>
        public override void InitORM(string id, IORMEnabled parent, IORMTransaction tx)
        {
            base.InitORM(id, parent, tx);

            // The level's upper player bound comes from its id segment rather than from a record
            // value, so it is fixed once InitORM runs.
            m_MaxPlayers = ConvertUtil.ToIntInvariant(ORMHelper.ParseNextIDSegement(id, parent), -1);

            DebugUtil.Assert(m_MaxPlayers > -1, "unexpected value");
        }

        /// <summary>
        /// updates state with the supplied values
        /// </summary>
        /// <param name="values"></param>
        /// <param name="tx"></param>
        public override void UpdateValues(ORMValueTable values, IORMTransaction tx)
        {
            base.UpdateValues(values, tx);

            ORMHelper.AssignValue(this, "Paid", values, ref m_PlacesPaid, "PlacesPaid", false, true);
        }
    }

    /// <summary>
    /// sorts dynamic payout level by max players
    /// </summary>
    class DynamicPayoutLevelComparer : IComparer<DynamicPayoutLevel>
    {
        public static DynamicPayoutLevelComparer Instance
        {
            get { return _Instance; }
        }
        private static DynamicPayoutLevelComparer _Instance = new DynamicPayoutLevelComparer();


        public int Compare(DynamicPayoutLevel x, DynamicPayoutLevel y)
        {
            // The sort is ascending by MaxPlayers. CalculatePayoutLevelMinPlayers depends on this
            // order.
            return x.MaxPlayers.CompareTo(y.MaxPlayers);
        }
    }

    /// <summary>
    /// manages a dynamic prize range
    /// </summary>
    public class DynamicPayoutPrizeRange : ORMBase
    {
        /// <summary>
        /// ctor
        /// </summary>
        public DynamicPayoutPrizeRange()
        {
            m_From = 0;
            m_To = 0;
            m_WinType = WinType.Unknown;
            m_PrizePercentage = 0;
        }


        /// <summary>
        /// lower rank bound
        /// </summary>
        public int From
        {
            get { return m_From; }
        }
        private int m_From;

        /// <summary>
        /// high rank bound
        /// </summary>
        public int To
        {
            get { return m_To; }
        }
        private int m_To;


        /// <summary>
        /// percentage of the number of points awarded for the supplied rank range
        /// </summary>
        public float PrizePercentage
        {
            get { return m_PrizePercentage; }
        }
        private float m_PrizePercentage;


        /// <summary>
        /// winning prize type for these ranks
        /// </summary>
        public WinType WinType
        {
            get { return m_WinType; }
        }
        private WinType m_WinType;


        /// <summary>
        /// initializes this instance
        /// </summary>
        /// <param name="id"></param>
        /// <param name="parent"></param>
        /// <param name="tx"></param>
        public override void InitORM(string id, IORMEnabled parent, IORMTransaction tx)
        {
            base.InitORM(id, parent, tx);

            int from = 0;
            int to = 0;

            // The id segment is expected in "From-To" form; for example, "4-6" gives From 4 and To
            // 6. A failed parse leaves both at 0 after the assert.
            string[] range = ORMHelper.ParseNextIDSegement(id, parent).Split('-');

            if (!ConvertUtil.TryToIntInvariant(range[0], out from) || !ConvertUtil.TryToIntInvariant(range[1], out to))
            {
                DebugUtil.Assert(false, "parse error");
            }

            m_From = from;
            m_To = to;
        }

        /// <summary>
        /// updates state with the supplied values
        /// </summary>
        /// <param name="values"></param>
        /// <param name="tx"></param>
        public override void UpdateValues(ORMValueTable values, IORMTransaction tx)
        {
            base.UpdateValues(values, tx);

            ORMHelper.AssignValue(this, "Precentage", values, ref m_PrizePercentage, "PrizePercentage", false, true);
        }
    }


    /// <summary>
    /// data common to tournament entries
    /// </summary>
    public class TournamentEntryBase : BindableObject
    {
        /// <summary>
        /// type of currency for the entry
        /// </summary>
        public CurrencyCode Currency
        {
            get { return m_Currency; }
            protected set { m_Currency = value; }
        }
        private CurrencyCode m_Currency;

        /// <summary>
        /// value of the entry in gold card equivalent describing the 
        /// possible golds used to enter the tournament event.
        /// </summary>
        public string EntryGoldCards
        {
            get { return m_EntryGoldCards; }
            protected set { m_EntryGoldCards = value; }
        }
        private string m_EntryGoldCards;

        /// <summary>
        /// gold cards the user wants to use for entry
        /// </summary>
        public string UserChosenGoldCardsForEntry { get; set; }

        /// <summary>
        /// cost of the event in gold chips
        /// </summary>
        public decimal EntryGoldChips
        {
            get { return m_EntryGoldChips; }
            protected set { m_EntryGoldChips = value; }
        }
        private decimal m_EntryGoldChips;

        /// <summary>
        /// entry type of this instance
        /// </summary>
        public EntryType EntryType
        {
            get { return m_EntryType; }
            protected set { m_EntryType = value; }
        }
        private EntryType m_EntryType;


        /// <summary>
        /// gets golds cards needed for entry as a collection
        /// </summary>
        public GoldCardCollection GoldCardCollection
        {
            // A new collection is parsed from EntryGoldCards on every read.
            get { return new GoldCardCollection(EntryGoldCards); }
        }

        /// <summary>
        /// number of gold cards needed
        /// </summary>
        public int GoldCardCount
        {
            // The count is 0 for any entry that is not a gold card entry, whatever EntryGoldCards
            // holds.
            get { return IsGoldCardEntry ? GoldCardCollection.GoldCardCount : 0; }
        }


        /// <summary>
        /// true for gold card entry types
        /// </summary>
        public bool IsGoldCardEntry
        {
            get { return m_EntryType == EntryType.GOLDCARDS; }
        }


        /// <summary>
        /// total cost of this entry
        /// </summary>
        public virtual decimal TotalCost
        {
            // The base class has no cost of its own. Subclasses supply the sum of their parts.
            get { return 0; }
        }

        /// <summary>
        /// Orders this entry against one in another currency: XXX sorts before any other
        /// currency, and two other currencies compare by their codes.
        /// </summary>
        protected int CompareCurrency(TournamentEntryBase other)
        {
            if (Currency == CurrencyCode.XXX)
            {
                return -1;
            }

            if (other.Currency == CurrencyCode.XXX)
            {
                return 1;
            }

            return Currency > other.Currency ? 1 : -1;
        }

        /// <summary>
        /// updates state with the supplied values
        /// </summary>
        /// <param name="values"></param>
        /// <returns></returns>
        public virtual bool UpdateValues(ORMValueTable values)
        {
            try
            {
                // Change notices stay off during assignment. The finally block restores them on
                // every exit path.
                EnableChangeNotifies(false, true);

                bool ret = false;
                ret |= ORMHelper.AssignValue(this, "Currency", values, ref m_Currency, "Currency", false, true, EnumConverters.CurrencyCodeConverter);
                ret |= ORMHelper.AssignValue(this, "EntryType", values, ref m_EntryType, "EntryType", false, true, EnumConverters.EntryTypeConverter);
                ret |= ORMHelper.AssignValue(this, "EntryGC", values, ref m_EntryGoldCards, "EntryGoldCards", false, true);
                ret |= ORMHelper.AssignValue(this, "EntryCakeSlice", values, ref m_EntryGoldChips, "EntryGoldChips", false, true);

                return ret;
            }
            finally
            {
                EnableChangeNotifies(true, false);
            }
        }
    }

    /// <summary>
    /// Class for displaying the cost of the event
    /// </summary>
    public class TournamentEntry : TournamentEntryBase, IEquatable<TournamentEntry>, IComparable<TournamentEntry>, IComparable
    {
        /// <summary>
        /// ctor
        /// </summary>
        public TournamentEntry()
        {
        }


        /// <summary>
        /// entry BuyIn Fee
        /// </summary>
        public decimal EntryBuyIn
        {
            get { return m_EntryBuyIn; }
            protected set { m_EntryBuyIn = value; }
        }
        private decimal m_EntryBuyIn = 0;

        /// <summary>
        /// cost of the event
        /// </summary>
        public decimal EntryFee
        {
            get { return m_EntryFee; }
            protected set { m_EntryFee = value; }
        }
        private decimal m_EntryFee = 0;

        /// <summary>
        /// house fee portion of the entry paid in gold chips
        /// </summary>
        public decimal EntryFeeGoldChips
        {
            get { return m_EntryFeeGoldChips; }
            protected set { m_EntryFeeGoldChips = value; }
        }
        private decimal m_EntryFeeGoldChips = 0;
        

        /// <summary>
        /// total cost of the entry, accounting for entry fee
        /// </summary>
        public override decimal TotalCost
        {
            // The total is the buy-in plus the fee; for example, 10.00 + 1.00 gives 11.00.
            // EntryFeeGoldChips is not included.
            get { return EntryBuyIn + EntryFee; }
        }
        

        /// <summary>
        /// update
        /// </summary>
        /// <param name="values"></param>
        /// <returns></returns>
        public override bool UpdateValues(ORMValueTable values)
        {
            // The base update runs first, so currency and entry type are already current when the
            // cost fields are read.
            bool ret = base.UpdateValues(values);

            try
            {
                EnableChangeNotifies(false, true);
                ret |= ORMHelper.AssignValue(this, "EntryBuyIn", values, ref m_EntryBuyIn, "EntryBuyIn", false, true);
                ret |= ORMHelper.AssignValue(this, "EntryFee", values, ref m_EntryFee, "EntryFee", false, true);
                ret |= ORMHelper.AssignValue(this, "GChipEntryFee", values, ref m_EntryFeeGoldChips, "EntryFeeGoldChip", false, true);

                return ret;
            }
            finally
            {
                EnableChangeNotifies(true, false);
            }
        }
        

        /// <summary>
        /// returns “30.00 USD”
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            return FormatUtil.FormatTournamentEntryCost(this);
        }


        /// <summary>
        /// true if equal
        /// </summary>
        /// <param name="other"></param>
        /// <returns></returns>
        public bool Equals(TournamentEntry other)
        {
            if (other == null)
            {
                return false;
            }

            return
                EntryType == other.EntryType &&
                Currency == other.Currency &&
                EntryFee == other.EntryFee &&
                EntryBuyIn == other.EntryBuyIn &&
                EntryFeeGoldChips == other.EntryFeeGoldChips &&
                EntryGoldChips == other.EntryGoldChips &&
                EntryGoldCards == other.EntryGoldCards;

        }

        /// <summary>
        /// compares..
        /// </summary>
        /// <param name="other"></param>
        /// <returns></returns>
        public int CompareTo(TournamentEntry other)
        {
            if (Equals(other))
            {
                return 0;
            }

            // CASH and TICKETCASH are treated as one group so they can be compared by cost. Any
            // other mix of types is ordered by the byte value of EntryType.
            if (EntryType != other.EntryType &&
               !((EntryType == EntryType.CASH || EntryType == EntryType.TICKETCASH) && (other.EntryType == EntryType.CASH || other.EntryType == EntryType.TICKETCASH)))
            {
                // flat entries can't be equal so we'll put in order of 
                // least to greatest.  essentially, entries like these pay the sv... not game play.
                //
                if ((byte)EntryType > (byte)other.EntryType)
                {
                    return 1;
                }

                return -1;
            }
            
            // The conversion service is looked up on every comparison, including comparisons that
            // end up in the CAKESLICES branch.
            CurrencyConversionService conversionService = ServiceLocator.Get<CurrencyConversionService>();

            switch(EntryType)
            {
                case EntryType.CASH:
                case EntryType.TICKETCASH:
                    {
                        // Among cash-type entries, XXX sorts before every other currency. Other
                        // currency pairs fall through to comparison by converted cost.
                        if (Currency != other.Currency && ( Currency == CurrencyCode.XXX || other.Currency == CurrencyCode.XXX))
                        {
                            if (Currency != CurrencyCode.XXX)
                            {
                                return 1;
                            }

                            return -1;
                        }

                        // Totals of buy-in plus fee are compared after conversion, so entries in
                        // different currencies can be ordered against each other.
                        if (conversionService.ConvertToCompare(Currency, EntryBuyIn + EntryFee) > conversionService.ConvertToCompare(other.Currency, other.EntryBuyIn + other.EntryFee))
                        {
                            return 1;
                        }

                        if (conversionService.ConvertToCompare(Currency, EntryBuyIn + EntryFee) < conversionService.ConvertToCompare(other.Currency, other.EntryBuyIn + other.EntryFee))
                        {
                            return -1;
                        }

                        // we've ascertained 'IN' is NOT equal but the entry fees are so sort on that
                        if (conversionService.ConvertToCompare(Currency, EntryBuyIn) > conversionService.ConvertToCompare(other.Currency, other.EntryBuyIn))
                        {
                            return 1;
                        }
                        return -1;
                    }

                case EntryType.CAKESLICES:
                    {
                        if (EntryGoldChips != other.EntryGoldChips)
                        {
                            if (EntryGoldChips > other.EntryGoldChips)
                            {
                                return 1;
                            }

                            return -1;
                        }
                        // Gold chip entries with equal chip costs compare as 0 even when their
                        // other fields differ.
                        return 0;
                    }
            }
            
            // Entry types not handled above always compare as greater.
            return 1;
        }

        /// <summary>
        /// compares
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public int CompareTo(object obj)
        {
            // An argument that is not a TournamentEntry is passed on as null.
            return CompareTo(obj as TournamentEntry);
        }
    }


    /// <summary>
    /// tournament lobby header
    /// </summary>
    public class TournamentLobbyHeader : ZoneHeader, IORMDelegateIDToParent
    {
        /// <summary>
        /// ctor
        /// </summary>
        /// <param name="details"></param>
        public TournamentLobbyHeader(TournamentHeader details) : base (details)
        {
        }


        /// <summary>
        /// returns the title of the lobby
        /// </summary>
        public override string Title
        {
            get
            { 
                TournamentHeader details = GameHeader as TournamentHeader;

                if (details != null)
                {
                    // With a TournamentHeader, the title reads as the title and description, then
                    // the limit and the short game type. Otherwise " Lobby" is appended to the
                    // game title.
                    return string.Format("{0} {1}, {2} {3}", details.Title, details.Description, FormatUtil.FormatLimitType(details.Limit), FormatUtil.FormatShortGameType(details.GameType));
                }

                return GameHeader.Title + " Lobby";
            }
        }

        public override bool AllowAnonymousUsers
        {
            get { return true; }
        }

    }


    /// <summary>
    /// model representing a tournament payout structure 
    /// </summary>
    public class TournamentPayout : ORMBase
    {
        /// <summary>
        /// ctor
        /// </summary>
        public TournamentPayout()
        {
            m_PlaceNumber = 0;
            m_Prizes = new BindableList<TournamentPrize>(true);
        }


        /// <summary>
        /// place #
        /// </summary>
        public int PlaceNumber
        {
            get { return m_PlaceNumber; }
        }

        /// <summary>
        /// prize details
        /// </summary>
        public ReadOnlyBindableList<TournamentPrize> Prizes
        {
            // Callers get a read-only view. Prizes are only added through UpdateValues.
            get { return m_Prizes.ReadOnly; }
        }


        /// <summary>
        /// returns the prize with the supplied prize number
        /// </summary>
        /// <param name="prizeNumber"></param>
        public TournamentPrize FindPrize(int prizeNumber)
        {
            // This is a linear search. It returns null when no prize has that number.
            for (int i=0; i < m_Prizes.Count; i++) 
            {
                if (m_Prizes[i].PrizeNumber == prizeNumber)
                {
                    return m_Prizes[i];
                }
            }

            return null;
        }


        /// <summary>
        /// initializes this instance
        /// </summary>
        /// <param name="id"></param>
        /// <param name="parent"></param>
        /// <param name="tx"></param>
        public override void InitORM(string id, IORMEnabled parent, IORMTransaction tx)
        {
            base.InitORM(id, parent, tx);
            // The place number comes from the id segment. -1 marks a parse failure.
            m_PlaceNumber = ConvertUtil.ToIntInvariant(ORMHelper.ParseNextIDSegement(id, parent), -1);

            DebugUtil.AssertNotEquals(m_PlaceNumber, -1);
        }

        /// <summary>
        /// updates state with the supplied values
        /// </summary>
        /// <param name="values"></param>
        /// <param name="tx"></param>
        public override void UpdateValues(ORMValueTable values, IORMTransaction tx)
        {
            base.UpdateValues(values, tx);

            // data from the table is flattened, but there can only be two prizes:
            // first prize data takes the '1' suffix (none) and the second prize
            // data takes the '2' suffix.
            //
            if (values.ContainsKey("WinType"))
            {
                // The prize is created the first time it is seen and reused on later updates. This
                // keeps a place from ever holding two prizes with the same number.
                TournamentPrize prize = FindPrize(1);

                if (prize == null)
                {
                    prize = new TournamentPrize(1);
                    // A prize takes the currency of the owning tournament's entry only when it is
                    // created. A later change to the entry currency does not reach prizes that
                    // already exist. Without a TournamentHeader grandparent, the prize keeps the
                    // base currency.
                    if (Parent != null && Parent.Parent != null && Parent.Parent is TournamentHeader)
                    {
                        TournamentHeader headerdetails = (TournamentHeader)Parent.Parent;
                        prize.Currency = headerdetails.Entry.Currency;
                    }
                    m_Prizes.Add(prize);
                }

                prize.UpdateValues(values);
            }

            // The same rule applies for the second prize: it exists only if the record carries
            // WinType2.
            if (values.ContainsKey("WinType2"))
            {
                TournamentPrize prize = FindPrize(2);
                
                if (prize == null)
                {
                    prize = new TournamentPrize(2);
                    if(Parent != null && Parent.Parent != null && Parent.Parent is TournamentHeader)
                    {
                        TournamentHeader headerdetails = (TournamentHeader)Parent.Parent;
                        prize.Currency = headerdetails.Entry.Currency;
                    }
                    m_Prizes.Add(prize);
                }

                prize.UpdateValues(values);
            }
        }


        private int m_PlaceNumber;

        private BindableList<TournamentPrize> m_Prizes;
    }

    /// <summary>
    /// model representing a part of the prize structure for a tournament
    /// </summary>
    public class TournamentPrize : BindableObject
    {
        /// <summary>
        /// ctor
        /// </summary>
        /// <param name="prizeNumber"></param>
        public TournamentPrize(int prizeNumber)
        {
            m_PrizeNum = prizeNumber;
            m_WinType = WinType.Unknown;
            // m_Currency already holds the base currency here because field initializers run
            // first.
            m_Amount = new Money(m_Currency, decimal.Zero);
            m_GoldChips = 0;
            m_Description = string.Empty;
            m_SecondPrizeDescription = string.Empty;
            m_TournamentID = 0;
        }


        /// <summary>
        /// the prize number
        /// </summary>
        public int PrizeNumber
        {
            get { return m_PrizeNum; }
        }

        /// <summary>
        /// type of prize
        /// </summary>
        public WinType WinType
        {
            get { return m_WinType; }
        }

        /// <summary>
        /// amount of prize
        /// </summary>
        public Money Amount
        {
            get { return m_Amount; }
        }

        /// <summary>
        /// #of gold chips if gold chips won
        /// </summary>
        public int GoldChips
        {
            get { return m_GoldChips; }
        }

        /// <summary>
        /// description 1 of prize
        /// </summary>
        public string Description
        {
            get { return m_Description; }
        }

        /// <summary>
        /// description 2 of this prize
        /// </summary>
        public string SecondPrizeDescription
        {
            get { return m_SecondPrizeDescription; }
        }

        /// <summary>
        /// id of resulting tournament when this prize is won , for re-entry tournaments
        /// </summary>
        public int TournamentID
        {               
            get { return m_TournamentID; }
        }

        /// <summary>
        /// currency of the prize
        /// </summary>
        public CurrencyCode Currency
        {
            get
            {
                return m_Amount.Currency;
            }

            // Money is rebuilt with the new currency, and the amount already held is kept. A 25.00
            // prize stays 25.00, only in the new currency.
            set
            {
                m_Amount = new Money(value, m_Amount.Amount);
                RaisePropertyChanged("Currency");
            }
        }


        /// <summary>
        /// This initializer runs before the constructor body, so the constructor builds the Money
        /// from the conversion service's base currency. A tournament's currency is applied later
        /// through the Currency setter.
        /// </summary>
        private CurrencyCode m_Currency = ServiceLocator.Get<CurrencyConversionService>().BaseCurrency;

        public override string ToString()
        {
            return FormatUtil.FormatPrize(this);
        }


        public void UpdateValues(ORMValueTable values)
        {
            // The server sends both prizes in one flat record. Prize 1 reads the unsuffixed
            // columns and prize 2 reads the same names with a "2" suffix. Any other prize number
            // reads nothing.
            if (m_PrizeNum == 1)
            {
                ORMHelper.AssignValue(this, "WinType", values, ref m_WinType, "WinType", false, true, EnumConverters.WinTypeConverter);

                decimal amount;
                amount = decimal.Zero;

                if (ORMHelper.AssignValue(this, "Amount", values, ref amount, "Amount", false, true))
                {
                    // The amount is rebuilt on the current Money, so a currency set earlier by the
                    // payout is kept. Only the number is replaced.
                    m_Amount = new Money(m_Amount.Currency, amount);
                    RaisePropertyChanged("Amount");
                }

                ORMHelper.AssignValue(this, "Description", values, ref m_Description, "Description", false, true);
                ORMHelper.AssignValue(this, "SecondPrizeDescription", values, ref m_SecondPrizeDescription, "SecondPrizeDescription", false, true);
                ORMHelper.AssignValue(this, "TournamentID", values, ref m_TournamentID, "TournamentID", false, true);
                ORMHelper.AssignValue(this, "CakeSlices", values, ref m_GoldChips, "GoldChips", false, true);

                // this is an old hack that indicates a re-entry...
                // ignore as it's nonsense
                if (TournamentID == 1)
                {
                    m_TournamentID = -1;
                }
            }
            else if (m_PrizeNum == 2)
            {
                ORMHelper.AssignValue(this, "WinType2", values, ref m_WinType, "WinType", false, true, EnumConverters.WinTypeConverter);

                decimal amount;
                amount = decimal.Zero;

                if (ORMHelper.AssignValue(this, "Amount2", values, ref amount, "Amount", false, true))
                {
                    m_Amount = new Money(m_Amount.Currency, amount);
                    RaisePropertyChanged("Amount");
                }

                ORMHelper.AssignValue(this, "Description2", values, ref m_Description, "Description", false, true);
                ORMHelper.AssignValue(this, "SecondPrizeDescription2", values, ref m_SecondPrizeDescription, "SecondPrizeDescription", false, true);
                ORMHelper.AssignValue(this, "TournamentID2", values, ref m_TournamentID, "TournamentID", false, true);
                ORMHelper.AssignValue(this, "CakeSlices2", values, ref m_GoldChips, "GoldChips", false, true);

                // this is an old hack that indicates a re-entry...
                // ignore as it's nonsense
                if (TournamentID == 1)
                {
                    m_TournamentID = -1;
                }
            }
            else
            {
                DebugUtil.Assert(false, "invalid prize number");
            }
        }


        private int m_PrizeNum;

        private WinType m_WinType;

        private Money m_Amount;

        private int m_GoldChips;

        private string m_Description;
        
        private int m_TournamentID;

        private string m_SecondPrizeDescription;

    }
}
