using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using TORRILOR.Util;

namespace PokerClient.UI.Converters
{
    /// <summary>
    /// Shows a DateTime as the client formats dates (FormatUtil.FormatDate).
    /// </summary>
    public class DateConverter : IValueConverter
    {
        /// <summary>
        /// The date's text.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value is DateTime ? FormatUtil.FormatDate((DateTime)value) : string.Empty;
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
