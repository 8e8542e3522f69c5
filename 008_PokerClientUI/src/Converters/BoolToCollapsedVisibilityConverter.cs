using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace PokerClient.UI.Converters
{
    /// <summary>
    /// True gives Visible; false or a non-bool value gives Collapsed, which gives up the layout space.
    /// </summary>
    public class BoolToCollapsedVisibilityConverter : IValueConverter
    {
        /// <summary>
        /// Visible for true, Collapsed otherwise.
        /// </summary>
        public virtual object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value is bool && (bool)value ? Visibility.Visible : Visibility.Collapsed;
        }
        /// <summary>
        /// True when the target is Visible.
        /// </summary>
        public virtual object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value is Visibility && (Visibility)value == Visibility.Visible;
        }
    }
}
