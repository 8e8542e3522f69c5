using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace PokerClient.UI.Converters
{
    /// <summary>
    /// Shows a number of seconds as "m:ss" (75 gives "1:15"); negative counts show as "0:00".
    /// </summary>
    public class SecToMinSecConverter : IValueConverter
    {
        /// <summary>
        /// The minutes and seconds.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            int seconds = value == null ? 0 : System.Convert.ToInt32(value, CultureInfo.InvariantCulture);
            seconds = Math.Max(0, seconds);
            return string.Format(CultureInfo.InvariantCulture, "{0}:{1:00}", seconds / 60, seconds % 60);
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
