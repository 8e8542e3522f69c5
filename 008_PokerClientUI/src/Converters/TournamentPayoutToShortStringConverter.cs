using System;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using TORRILOR.Game.Common;
using TORRILOR.Game.Poker;
using TORRILOR.Game.Poker.Headers;
using TORRILOR.Util;

namespace PokerClient.UI.Converters
{
    /// <summary>
    /// Shows a tournament payout's prizes on one line, joined by " + ", for the table header details.
    /// </summary>
    public class TournamentPayoutToShortStringConverter : IValueConverter
    {
        /// <summary>
        /// The value's text.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value is TournamentPayout ? string.Join(" + ", ((TournamentPayout)value).Prizes.Select(FormatUtil.FormatPrize)) : string.Empty;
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
