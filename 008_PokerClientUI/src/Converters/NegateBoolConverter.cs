using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace PokerClient.UI.Converters
{
    /// <summary>
    /// Inverts a bool in both directions; a non-bool value passes through unchanged.
    /// </summary>
    public class NegateBoolConverter : IValueConverter
    {
        /// <summary>
        /// The inverted bool.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value is bool ? (object)!(bool)value : value;
        }
        /// <summary>
        /// The inverted bool.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value is bool ? (object)!(bool)value : value;
        }
    }
}
