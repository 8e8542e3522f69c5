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
    /// A tournament entry costing more than nothing gives Visible (its currency image shows); otherwise Hidden.
    /// </summary>
    public class EntryToImageVisibilityConverter : IValueConverter
    {
        /// <summary>
        /// Visible for an entry with a cost.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            TournamentEntryBase entry = value as TournamentEntryBase;
            return entry != null && entry.TotalCost > 0 ? Visibility.Visible : Visibility.Hidden;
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
