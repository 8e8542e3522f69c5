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
    /// Gives the table size icon's asset ID ("Icons/MaxSeats6") for a seat count or a game header's MaxSeats.
    /// </summary>
    public class PokerMaxSeatsToIconConverter : IValueConverter
    {
        /// <summary>
        /// The icon's asset ID.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            int seats = value is PokerGameHeader ? ((PokerGameHeader)value).MaxSeats : value is int ? (int)value : 0;
            return seats > 0 ? "Icons/MaxSeats" + seats.ToString(CultureInfo.InvariantCulture) : string.Empty;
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
