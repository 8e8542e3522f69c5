using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace PokerClient.UI.Converters
{
    /// <summary>
    /// Takes a bool and inverts it, in both directions; a non-bool value gives false.
    /// </summary>
    public class TrueToFalseConverter : IValueConverter
    {
        /// <summary>
        /// The inverted bool.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return !(value is bool && (bool)value);
        }
        /// <summary>
        /// The inverted bool.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return !(value is bool && (bool)value);
        }
    }
}
