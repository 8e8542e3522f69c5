using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using TORRILOR.Util;

namespace PokerClient.UI.Converters
{
    /// <summary>
    /// Shows a TimeSpan as the client formats spans (FormatUtil.FormatTimeSpan).
    /// </summary>
    public class TimeSpanToStringConverter : IValueConverter
    {
        /// <summary>
        /// The span's text.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value is TimeSpan ? FormatUtil.FormatTimeSpan((TimeSpan)value) : string.Empty;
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
