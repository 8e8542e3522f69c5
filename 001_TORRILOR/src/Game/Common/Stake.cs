/*
 * Holds one table stake (low and high amounts, small blind, ante, currency and limit type) as a
 * bindable object whose property setters raise named change notifications. UpdateValues refills
 * the fields from an ORM value table with notifications switched off, and ToString formats through
 * FormatUtil. Ordering and equality compare currency, then limit, then the four amounts passed
 * through the currency conversion service fetched at construction or deserialization.
 * ToStakeRecord flattens the stake into the value-type StakeRecord.
 */
using System;
using System.Runtime.Serialization;
using System.Xml.Serialization;

using TORRILOR.Game.Poker;
using TORRILOR.Util;
using System.Diagnostics.CodeAnalysis;

namespace TORRILOR.Game.Common
{
    /// <summary>
    /// A completely self-contained representation of a stake
    /// Contains a lo stake, hi stake, small blind, ante, limit and a currency type
    /// </summary>
    [Serializable]
    public class Stake : BindableObject, IEquatable<Stake>, IComparable<Stake>
    {
        private decimal m_LoStake;
        private decimal m_HiStake;
        /// <summary>
        /// Zero when built through the three-argument constructor, as is m_Ante.
        /// </summary>
        private decimal m_SmallBlind;
        private decimal m_Ante;
        private CurrencyCode m_Currency;
        /// <summary>
        /// Neither constructor sets this, so it keeps the enum's default until Limit or
        /// UpdateValues assigns it.
        /// </summary>
        private PokerLimitType m_Limit;
        [NonSerialized]
        private CurrencyConversionService m_currSer;

        /// <summary>
        /// Passes zero for both ante and small blind.
        /// </summary>
        public Stake(decimal lowStake, decimal highStake, CurrencyCode currency)
            : this(lowStake, highStake, decimal.Zero, decimal.Zero, currency) { }

        /// <summary>
        /// The ante parameter comes before smallBlind here, the reverse of the field order, so
        /// callers must pass them in that order.
        /// </summary>
        public Stake(decimal lowStake, decimal highStake, decimal ante, decimal smallBlind, CurrencyCode currency)
        {
            m_LoStake = lowStake;
            m_HiStake = highStake;
            m_Currency = currency;
            m_Ante = ante;
            m_SmallBlind = smallBlind;
            // The conversion service is captured here, and again when a stake is read back (it is
            // not serialized). CompareTo and Equals use it, so it must be registered before any
            // Stake is built or read.
            m_currSer = Service.ServiceLocator.Get<CurrencyConversionService>();
        }

        [OnDeserialized]
        private void OnDeserialized(StreamingContext context)
        {
            m_currSer = Service.ServiceLocator.Get<CurrencyConversionService>();
        }

        public decimal Low
        {
            get
            {
                return m_LoStake;
            }
            set
            {
                RaisePropertyIFChanged<decimal>(ref m_LoStake, value, "Low");
            }
        }

        public decimal High
        {
            get
            {
                return m_HiStake;
            }
            set
            {
                RaisePropertyIFChanged<decimal>(ref m_HiStake, value, "High");
            }
        }

        public decimal SmallBlind
        {
            get
            {
                return m_SmallBlind;
            }
            set
            {
                RaisePropertyIFChanged<decimal>(ref m_SmallBlind, value, "SmallBlind");
            }
        }

        public decimal Ante
        {
            get
            {
                return m_Ante;
            }
            set
            {
                RaisePropertyIFChanged<decimal>(ref m_Ante, value, "Ante");
            }
        }

        public CurrencyCode Currency
        {
            get
            {
                return m_Currency;
            }
            set
            {
                RaisePropertyIFChanged<CurrencyCode>(ref m_Currency, value, "Currency");
            }
        }

        public PokerLimitType Limit
        {
            get
            {
                return m_Limit;
            }
            set
            {
                RaisePropertyIFChanged<PokerLimitType>(ref m_Limit, value, "Limit");
            }
        }

        public void UpdateValues(Model.ORM.ORMValueTable values)
        {
            try
            {
                // EnableChangeNotifies is called with false before the six assignments and with
                // true in the finally block, so notifications are restored even if an assignment
                // throws.
                EnableChangeNotifies(false, true);
                // The enum fields go through converters from EnumConverters; the decimal fields
                // use the shorter AssignValue overload.
                Model.ORM.ORMHelper.AssignValue<CurrencyCode>(this, "Currency", values, ref m_Currency, "Currency", false, true, EnumConverters.CurrencyCodeConverter);
                Model.ORM.ORMHelper.AssignValue(this, "SmallBlind", values, ref m_SmallBlind);
                Model.ORM.ORMHelper.AssignValue(this, "LoStake", values, ref m_LoStake);
                Model.ORM.ORMHelper.AssignValue(this, "HiStake", values, ref m_HiStake);
                Model.ORM.ORMHelper.AssignValue(this, "Ante", values, ref m_Ante);
                Model.ORM.ORMHelper.AssignValue(this, "LimitType", values, ref m_Limit, "Limit", false, true, EnumConverters.PokerLimitTypeConverter);
            }
            finally
            {
                EnableChangeNotifies(true, false);
            }
        }

        public override string ToString()
        {
            return this.ToString(false);
        }

        /// <summary>
        /// false formats with CurrencyFormat.WithoutConversion; true uses
        /// CurrencyFormat.ForceNative and passes false as the last FormatStake argument.
        /// </summary>
        public string ToString(bool forceNative)
        {
            if (!forceNative)
            {
                return FormatUtil.FormatStake(this, m_Limit, true, CurrencyFormat.WithoutConversion, true);
            }
            return FormatUtil.FormatStake(this, m_Limit, true, CurrencyFormat.ForceNative, false);
        }

        /// <summary>
        /// Equality means CompareTo returns zero, so Equals(null) is false and two stakes are equal
        /// only when currency, limit and all four converted amounts tie.
        /// </summary>
        public bool Equals(Stake other)
        {
            return this.CompareTo(other) == 0;
        }

        public int CompareTo(Stake other)
        {
            // A null other sorts this stake after it.
            if (other == null) return 1;
            if (this == other) return 0;

            // Currency and limit are compared first, so stakes in different currencies are ordered
            // by currency alone and their amounts are never compared. Example: two stakes with
            // equal currency and limit and small blinds 1 and 2 give a negative result at the
            // small-blind step, before Low is looked at.
            int result = this.m_Currency.CompareTo(other.Currency);
            if (result == 0)
            {
                result = this.m_Limit.CompareTo(other.m_Limit);
                if (result == 0)
                {
                    // Amounts are compared in the order small blind, Low, High, Ante. Each side
                    // passes its own currency to ConvertToCompare, and the currencies are already
                    // equal by this point.
                    result = m_currSer.ConvertToCompare(this.Currency, this.m_SmallBlind).CompareTo(m_currSer.ConvertToCompare(other.Currency, other.m_SmallBlind));
                    if (result == 0)
                    {
                        result = m_currSer.ConvertToCompare(this.Currency, this.m_LoStake).CompareTo(m_currSer.ConvertToCompare(other.Currency, other.m_LoStake));
                        if (result == 0)
                        {
                            result = m_currSer.ConvertToCompare(this.Currency, this.m_HiStake).CompareTo(m_currSer.ConvertToCompare(other.Currency, other.m_HiStake));
                            if (result == 0)
                            {
                                result = m_currSer.ConvertToCompare(this.Currency, this.m_Ante).CompareTo(m_currSer.ConvertToCompare(other.Currency, other.m_Ante));
                            }
                        }

                    }
                }
            }
            return result;
        }

        public StakeRecord ToStakeRecord()
        {
            // Fixed-limit stakes map Low, High and Ante directly. Every other limit type shifts
            // down: SmallBlind becomes the record's Low, Low becomes its High, and High is
            // dropped. Example: SmallBlind 0.5, Low 1, High 2 gives a record of 0.5/1.
            if (this.Limit == PokerLimitType.FixedLimit)
            {
                return new StakeRecord(this.Currency, this.Low, this.High, this.Ante);
            }
            else
            {
                return new StakeRecord(this.Currency, this.SmallBlind, this.Low, this.Ante);
            }
        }
    }
}
