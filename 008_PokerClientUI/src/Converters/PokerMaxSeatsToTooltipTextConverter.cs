using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using TORRILOR.Game.Common;
using TORRILOR.Game.Poker;
using TORRILOR.Game.Poker.Headers;
using TORRILOR.Localization;
using TORRILOR.Util;

namespace PokerClient.UI.Converters
{
    /// <summary>
    /// Gives the translated table size text for a seat count or a game header's MaxSeats (2 to 10 seats).
    /// </summary>
    public class PokerMaxSeatsToTooltipTextConverter : IValueConverter
    {
        /// <summary>
        /// The table size text.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            int seats = value is PokerGameHeader ? ((PokerGameHeader)value).MaxSeats : value is int ? (int)value : 0;
            TranslationId id;
            if (Enum.TryParse("GameOptions_MaxSeats" + seats.ToString(CultureInfo.InvariantCulture), out id))
            {
                return Translator.Translate(id);
            }
            return seats > 0 ? seats.ToString(culture) : string.Empty;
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
