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
    /// Gives a currency's symbol (a CurrencyCode, or a Money value's currency); with no currency
    /// bound, the display currency's symbol.
    /// </summary>
    public class CurrencySymbolConverter : IValueConverter
    {
        /// <summary>
        /// The currency symbol.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var svc = CurrencyConversionService.FromService;
            CurrencyCode? currency = value is CurrencyCode ? (CurrencyCode)value : value is Money ? ((Money)value).Currency : (CurrencyCode?)null;
            if (svc == null)
            {
                string symbol;
                return currency.HasValue && CurrencySymbol.Symbols.TryGetValue(currency.Value, out symbol) ? symbol : string.Empty;
            }
            return currency.HasValue ? svc.GetCurrencySymbol(currency.Value) : svc.GetCurrencySymbol();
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
