using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace PokerClient.UI.Converters
{
    /// <summary>
    /// Switches a Visibility: Visible gives Collapsed, Hidden or Collapsed give Visible.
    /// </summary>
    public class VisibilityToggleConverter : IValueConverter
    {
        /// <summary>
        /// The opposite visibility.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value is Visibility && (Visibility)value == Visibility.Visible ? Visibility.Collapsed : Visibility.Visible;
        }
        /// <summary>
        /// The opposite visibility.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value is Visibility && (Visibility)value == Visibility.Visible ? Visibility.Collapsed : Visibility.Visible;
        }
    }
}
