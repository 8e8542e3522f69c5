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
    /// Shows a tournament's late registration: the time it stays open (minutes, from a TournamentHeader
    /// or a number of minutes), or a dash when it has none.
    /// </summary>
    public class TournamentLateRegistrationToStringConverter : IValueConverter
    {
        /// <summary>
        /// The late registration's text.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            TournamentHeader header = value as TournamentHeader;
            if (header != null)
            {
                return header.IsLateRegistration && header.LateRegistrationMins > 0 ? FormatUtil.FormatMinsLeft(header.LateRegistrationMins) : "-";
            }
            int minutes = value is int ? (int)value : 0;
            return minutes > 0 ? FormatUtil.FormatMinsLeft(minutes) : "-";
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
