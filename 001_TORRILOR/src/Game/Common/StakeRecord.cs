using System;

using TORRILOR.Model;
using TORRILOR.Util;
using TORRILOR.Localization;
using System.Diagnostics.CodeAnalysis;

namespace TORRILOR.Game.Common
{
    /// <summary>
    /// Represents a stake record for a game. All data types are value types
    /// </summary>
    [Serializable]
    public struct StakeRecord : IComparable<StakeRecord>, IEquatable<StakeRecord>
    {
        /// <summary>
        /// Static and readonly representation of a stake which is unset
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1000:DoNotDeclareStaticMembersOnGenericTypes"), SuppressMessage("Microsoft.StyleCop.CSharp.OrderingRules", "SA1201:ElementsMustAppearInTheCorrectOrder")]
        [SuppressMessage("Microsoft.Performance", "CA1802:UseLiteralsWhereAppropriate")]
        public static readonly StakeRecord Null = new StakeRecord(CurrencyCode.Unknown, decimal.MinValue, decimal.MaxValue, -1m);

        public CurrencyCode Currency { get; private set; }

        public decimal Low { get; private set; }

        public decimal High { get; private set; }

        public decimal Ante { get; private set; }

        /// <summary>
        /// Constructor which takes low, high stake amounts and a currency
        /// (OR big blind, small blind, and a currency)
        /// </summary>
        /// <param name="lowStake">The lower stake amount (small blind)</param>
        /// <param name="highStake">The higher stake amount (big blind)</param>
        /// <param name="currency">The currency to represent the amounts in</param>
        public StakeRecord(CurrencyCode currency, decimal lowStake, decimal highStake, decimal ante)
          : this()
        {
            Currency = currency;
            Low = lowStake;
            High = highStake;
            Ante = ante;
        }

        public override string ToString()
        {
            // == goes through CompareTo, so any record that compares equal to Null shows the "no
            // tables found" text.
            if (this == Null) return new TranslatedText(TranslationId.DialogWaitlist_NoTablesFound);
            // Ante-only stakes show a single amount. Low 0, High 0 and Ante 5 show just the
            // formatted 5.
            if (Low <= 0 && High <= 0 && Ante > 0) return string.Format(FormatUtil.FormatCurrency(Currency, Ante));
            // Blinds with no ante show as "low/high", for example 1/2. Every other combination
            // falls through to the three-part form.
            if (Low > 0 && High > 0 && Ante == 0) return String.Format("{0}/{1}",
              FormatUtil.FormatCurrency(Currency, Low),
              FormatUtil.FormatCurrency(Currency, High));
            return String.Format("{0}/{1}/{2}",
              FormatUtil.FormatCurrency(Currency, Low),
              FormatUtil.FormatCurrency(Currency, High),
              FormatUtil.FormatCurrency(Currency, Ante));
        }

        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1")]
        public static bool operator ==(StakeRecord a, StakeRecord b)
        {
            // Equality is ordering-based, so records in different currencies can be equal when
            // their converted amounts match.
            return a.CompareTo(b) == 0;
        }

        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1")]
        public static bool operator !=(StakeRecord a, StakeRecord b)
        {
            return a.CompareTo(b) != 0;
        }

        /// <summary>
        /// Implementation for IComparable
        /// </summary>
        public int CompareTo(StakeRecord other)
        {
            // The service is looked up on every comparison. Currency itself is never compared,
            // only the converted amounts.
            CurrencyConversionService ccs = Service.ServiceLocator.Get<CurrencyConversionService>();

            int result = ccs.ConvertToCompare(this.Currency, this.Low).CompareTo(ccs.ConvertToCompare(other.Currency, other.Low));
            if (result == 0)
            {
                result = ccs.ConvertToCompare(this.Currency, this.High).CompareTo(ccs.ConvertToCompare(other.Currency, other.High));
                if (result == 0)
                {
                    result = ccs.ConvertToCompare(this.Currency, this.Ante).CompareTo(ccs.ConvertToCompare(other.Currency, other.Ante));
                }
            }

            return result;
        }

        /// <summary>
        /// Implementation of IEquatable
        /// </summary>
        public bool Equals(StakeRecord other)
        {
            return CompareTo(other) == 0;
        }
    }
}
