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
    /// Shows a tournament's add-on (cost and chips) as text in the user's currency display.
    /// </summary>
    public class TournamentAddonToStringConverter : IValueConverter
    {
        /// <summary>
        /// The value's text.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value is TournamentAddon ? FormatUtil.FormatTournamentAddonCost((TournamentAddon)value, CurrencyFormat.UserSettings) : string.Empty;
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
