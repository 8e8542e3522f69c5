/*
 * Holds a table from CurrencyCode to the text shown as that currency's symbol, filled by the
 * static constructor before the class is first used. Several codes share a symbol, such as JPY and
 * CNY, or USD and NZD. The table therefore can't be reversed to find a code from its symbol.
 */
namespace TORRILOR.Game.Common
{
    using System.Collections.Generic;
    using TORRILOR.Localization;

    public static class CurrencySymbol
    {
        public static Dictionary<CurrencyCode, string> Symbols;

        /// <summary>
        /// Fills the table of currency symbols.
        /// </summary>
        static CurrencySymbol()
        {
            Symbols = new Dictionary<CurrencyCode, string>();

            // Dictionary.Add throws on a repeated key, so each code may appear only once here,
            // although symbols may repeat.
            Symbols.Add(CurrencyCode.Unknown, "");
            Symbols.Add(CurrencyCode.USD, "$");
            Symbols.Add(CurrencyCode.EUR, "€");
            Symbols.Add(CurrencyCode.GBP, "£");
            Symbols.Add(CurrencyCode.CAD, "C$");
            Symbols.Add(CurrencyCode.JPY, "¥");
            Symbols.Add(CurrencyCode.CNY, "¥");
            Symbols.Add(CurrencyCode.HKD, "HK$");
            Symbols.Add(CurrencyCode.KRW, "₩");
            Symbols.Add(CurrencyCode.RUB, "RUB");
            Symbols.Add(CurrencyCode.AUD, "A$");
            Symbols.Add(CurrencyCode.INR, "₹");
            Symbols.Add(CurrencyCode.TWD, "NT$");
            Symbols.Add(CurrencyCode.THB, "฿");
            Symbols.Add(CurrencyCode.VND, "₫");
            Symbols.Add(CurrencyCode.TRY, "TRY");
            Symbols.Add(CurrencyCode.PLN, "zl");
            Symbols.Add(CurrencyCode.SEK, "kr");
            Symbols.Add(CurrencyCode.MYR, "MYR");
            Symbols.Add(CurrencyCode.PHP, "m฿");
            Symbols.Add(CurrencyCode.NGN, "₦");
            Symbols.Add(CurrencyCode.BOV, "Bs");
            Symbols.Add(CurrencyCode.NZD, "$");
            Symbols.Add(CurrencyCode.PRL, "珍珠");
        }
    }
}
