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
    /// Shows a player's tournament chip count with its unit (FormatUtil.PluralChips).
    /// </summary>
    public class TournamentPlayerChipsToStringConverter : IValueConverter
    {
        /// <summary>
        /// The chip count's text.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value == null ? string.Empty : FormatUtil.PluralChips(System.Convert.ToDecimal(value, CultureInfo.InvariantCulture));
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
