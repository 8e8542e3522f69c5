using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace PokerClient.UI.Converters
{
    /// <summary>
    /// Shows a DateTime as a short date in the display culture, for table list dates and tooltips.
    /// </summary>
    public class DateTimeShortStringConverter : IValueConverter
    {
        /// <summary>
        /// The short date.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value is DateTime ? ((DateTime)value).ToString("d", culture) : string.Empty;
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
