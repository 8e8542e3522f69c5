using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace PokerClient.UI.Converters
{
    /// <summary>
    /// Halves a number (for centring: half a width or height); back, doubles it.
    /// </summary>
    public class HalfValueConverter : IValueConverter
    {
        /// <summary>
        /// Half the value.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value == null ? 0.0 : System.Convert.ToDouble(value, CultureInfo.InvariantCulture) / 2;
        }
        /// <summary>
        /// Twice the value.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value == null ? 0.0 : System.Convert.ToDouble(value, CultureInfo.InvariantCulture) * 2;
        }
    }
}
