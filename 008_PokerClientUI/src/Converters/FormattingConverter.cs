using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using TORRILOR.Game.Common;
using TORRILOR.Game.Poker;
using TORRILOR.Game.Poker.Headers;
using TORRILOR.Util;

namespace PokerClient.UI.Converters
{
    /// <summary>
    /// Formats money (a Money value, or a decimal in the base currency) by keys in the parameter,
    /// "Key=Value" pairs separated by ';': Flags (the CurrencyFormat), ReplaceSymbol (text shown in
    /// place of the currency symbol), PaddingPolicy (Fixed keeps two decimals, None drops zero
    /// decimals) and UseName (true appends the currency code).
    /// </summary>
    public class FormattingConverter : IValueConverter
    {
        /// <summary>
        /// The formatted money.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null)
            {
                return string.Empty;
            }
            var settings = new System.Collections.Generic.Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            foreach (string pair in (parameter as string ?? string.Empty).Split(';'))
            {
                int eq = pair.IndexOf('=');
                if (eq > 0)
                {
                    settings[pair.Substring(0, eq).Trim()] = pair.Substring(eq + 1).Trim();
                }
            }
            string text;
            CurrencyFormat format = settings.TryGetValue("Flags", out text) ? ConvertUtil.ToEnum(text, CurrencyFormat.UserSettings) : CurrencyFormat.UserSettings;
            var svc = CurrencyConversionService.FromService;
            Money money = value is Money ? (Money)value : new Money(svc != null ? svc.BaseCurrency : CurrencyCode.Unknown, System.Convert.ToDecimal(value, CultureInfo.InvariantCulture));
            string result = FormatUtil.FormatCurrency(money, format);
            if (settings.TryGetValue("PaddingPolicy", out text))
            {
                decimal amount = money.Amount;
                string number = string.Equals(text, "Fixed", StringComparison.OrdinalIgnoreCase) ? amount.ToString("0.00", culture) : amount.ToString("0.##", culture);
                result = FormatUtil.FormatCurrency(money.Currency, 0m, CurrencyFormat.ForceNative).Replace("0", string.Empty).Trim().Length > 0 && svc != null
                    ? svc.GetCurrencySymbol(money.Currency) + number : number;
            }
            if (settings.TryGetValue("ReplaceSymbol", out text) && svc != null)
            {
                string symbol = svc.GetCurrencySymbol(money.Currency);
                if (!string.IsNullOrEmpty(symbol))
                {
                    result = result.Replace(symbol, text);
                }
            }
            if (settings.TryGetValue("UseName", out text) && string.Equals(text, "true", StringComparison.OrdinalIgnoreCase) && !result.EndsWith(money.Currency.ToString()))
            {
                result += " " + money.Currency;
            }
            return result;
        }
        /// <summary>
        /// Not supported: the converter only shows values.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
