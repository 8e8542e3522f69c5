using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using TORRILOR.Util;

namespace PokerClient.UI.Converters
{
    /// <summary>
    /// Shows a tournament's start DateTime for the table list headers.
    /// </summary>
    public class TournamentStartDateConverter : IValueConverter
    {
        /// <summary>
        /// The date's text.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value is DateTime ? FormatUtil.FormatTournamentStartDate((DateTime)value) : string.Empty;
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
