namespace TORRILOR.Game.Common
{
    using TORRILOR.Localization;

    /// <summary>
    /// One currency's display and conversion data.
    /// </summary>
    public class CurrencyRecord
    {
        /// <summary>Currency Code.</summary>
        public CurrencyCode Currency { get; set; }

        /// <summary>Name of the currency.</summary>
        public string Name { get; set; }

        /// <summary>Symbol of the currency.</summary>
        public string Symbol { get; set; }

        /// <summary>Relative rate to USD.</summary>
        public decimal Rate { get; set; }

        /// <summary>Rounding mode strategy.</summary>
        public RoundingMode RoundingMode { get; set; }

        /// <summary>Number of decimal places for the currency.</summary>
        public int DecimalPlaces { get; set; }

        /// <summary>If true this is the current account currency.</summary>
        public bool IsCurrent { get; set; }

        /// <summary>
        /// Tab-separated line of symbol, name and rate in parentheses, e.g. "€\tEuro\t(1.1)".
        /// </summary>
        public override string ToString()
        {
            return string.Format("{0}\t{1}\t({2})",
                      Symbol, Name, Rate);
        }
    }
}
