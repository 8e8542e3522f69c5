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
    /// Shows a currency (a CurrencyCode, or a Money value's currency) as its code, e.g. "USD".
    /// </summary>
    public class CurrencyToStringConverter : IValueConverter
    {
        /// <summary>
        /// The value's text.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value is CurrencyCode ? value.ToString() : value is Money ? ((Money)value).Currency.ToString() : string.Empty;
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
