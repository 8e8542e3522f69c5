/*
 * Holds the rebuy terms of a tournament entry, filled from ORM value tables, and gives them
 * equality and an ordering. UpdateValues runs the base entry update, then copies the six rebuy
 * fields with change notifications suspended and reports whether anything changed. TotalCost adds
 * cost and fee, and CompareTo orders rebuys first by entry type, then by currency and total cost
 * for cash entries or by gold chips for cake-slice entries.
 */
using System;

using TORRILOR.Game.Common;
using TORRILOR.Localization;
using TORRILOR.Model.ORM;
using TORRILOR.Util;

namespace TORRILOR.Game.Poker.Headers
{
    public class TournamentRebuy :
        TournamentEntryBase,
        IEquatable<TournamentRebuy>,
        IComparable<TournamentRebuy>
    {
        decimal m_RebuyCost;				// The cost of the rebuy or re-entry fee.
        decimal m_RebuyFee;					// The cost of the rebuy fee.
        bool m_bRebuyUnlimited;				// Are there unlimited rebuys
        int m_RebuyMaxAmount;				// The limit on how much a player can rebuy for during the tournament.
        int m_RebuyMaxCount;				// The limit on how many rebuys are permitted.
        int m_RebuyPeriod;					// Number of regular rounds that the tournament allows for Rebuys and Add-Ons

        public TournamentRebuy()
        {
            m_RebuyCost = 0M;
            // Like the other fields the fee starts at zero, so TotalCost is 0 before
            // the first update arrives.
            m_RebuyFee = 0M;
            m_bRebuyUnlimited = false;
            m_RebuyMaxAmount = 0;
            m_RebuyMaxCount = 0;
            m_RebuyPeriod = 0;
        }

        public decimal RebuyCost
        {
            get { return m_RebuyCost; }
            // The setters are protected, so outside UpdateValues only derived types can change
            // these terms.
            protected set { m_RebuyCost = value; }
        }

        public decimal RebuyFee
        {
            get { return m_RebuyFee; }
            protected set { m_RebuyFee = value; }
        }

        public int RebuyMaxAmount
        {
            get { return m_RebuyMaxAmount; }
            protected set { m_RebuyMaxAmount = value; }
        }

        public int RebuyMaxCount
        {
            get { return m_RebuyMaxCount; }
            protected set { m_RebuyMaxCount = value; }
        }

        public int RebuyPeriod
        {
            get { return m_RebuyPeriod; }
            protected set { m_RebuyPeriod = value; }
        }

        public override decimal TotalCost
        {
            get
            {
                // Example: a RebuyCost of 10 and a RebuyFee of 1 give a TotalCost of 11.
                return RebuyCost + RebuyFee;
            }
        }

        public bool RebuyUnlimited
        {
            get { return m_bRebuyUnlimited; }
            protected set { m_bRebuyUnlimited = value; }
        }

        public override string ToString()
        {
            return FormatUtil.FormatTournamentRebuyCost(this, 1, CurrencyFormat.WithoutConversion);
        }


        /// <summary>
        /// Returns true when the base update or any rebuy field changed; |= on bools does not
        /// short-circuit, so every field is still assigned after an earlier change.
        /// </summary>
        public override bool UpdateValues(ORMValueTable values)
        {
            bool bRetVal = base.UpdateValues(values);

            try
            {
                // Notifications stay suspended while the fields are copied, and the finally block
                // turns them back on even if an assignment throws.
                EnableChangeNotifies(false, true);

                bRetVal |= ORMHelper.AssignValue<bool>(this, "UnlimitedRebuys", values, ref m_bRebuyUnlimited, "RebuyUnlimited");
                bRetVal |= ORMHelper.AssignValue(this, "RebuyCost", values, ref m_RebuyCost, "RebuyCost");
                bRetVal |= ORMHelper.AssignValue(this, "RebuyFee", values, ref m_RebuyFee, "RebuyFee");
                bRetVal |= ORMHelper.AssignValue(this, "RebuyMaxAmount", values, ref m_RebuyMaxAmount, "RebuyMaxAmount");
                bRetVal |= ORMHelper.AssignValue(this, "RebuyMaxCount", values, ref m_RebuyMaxCount, "RebuyMaxCount");
                bRetVal |= ORMHelper.AssignValue(this, "RebuyPeriod", values, ref m_RebuyPeriod, "RebuyPeriod", false, false);
            }
            finally
            {
                EnableChangeNotifies(true);
            }

            return bRetVal;
        }

        #region IEquatable<TournamentRebuy> Members

        /// <summary>
        /// Compares the rebuy fields together with the entry fields from the base; a null other is
        /// never equal.
        /// </summary>
        public bool Equals(TournamentRebuy other)
        {
            if (other == null)
                return false;

            return RebuyCost == other.RebuyCost &&
                   RebuyMaxAmount == other.RebuyMaxAmount &&
                   RebuyMaxCount == other.RebuyMaxCount &&
				   RebuyPeriod == other.RebuyPeriod &&
                   EntryType == other.EntryType &&
                   Currency == other.Currency &&
                   EntryGoldChips == other.EntryGoldChips &&
                   EntryGoldCards == other.EntryGoldCards &&
                   RebuyFee == other.RebuyFee &&
                   RebuyUnlimited == other.RebuyUnlimited;
        }

        #endregion

        #region IComparable<TournamentRebuy> Members

        public int CompareTo(TournamentRebuy other)
        {
            // Identical terms compare as 0 before any type-specific rule runs.
            if (Equals(other))
                return 0;

            // Different entry types are ordered by their enum values alone, whatever the costs.
            if (EntryType != other.EntryType)
                return EntryType > other.EntryType ? 1 : -1;

            switch (EntryType)
            {
                case EntryType.TICKETCASH:
                case EntryType.CASH:
                    // When currencies differ, an XXX currency sorts first, otherwise the currency
                    // codes decide the order.
                    if (Currency != other.Currency)
                        return CompareCurrency(other);

                    // With the same currency the larger TotalCost sorts later; for example 10 + 1
                    // = 11 against 20 + 2 = 22 returns -1, and equal totals also return -1.
                    return TotalCost > other.TotalCost ? 1 : -1;

				case EntryType.CAKESLICES:
                    // Only gold chips decide here, so two cake-slice rebuys with equal chips
                    // compare as 0 even when other terms differ.
                    if (EntryGoldChips == other.EntryGoldChips)
                        return 0;
                    else
                        return EntryGoldChips > other.EntryGoldChips ? 1 : -1;

                default:
                    // Any other entry type that is not equal sorts after other.
                    return 1;
            }
        }
        #endregion
    }
}
