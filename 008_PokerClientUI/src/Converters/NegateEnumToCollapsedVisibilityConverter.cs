using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace PokerClient.UI.Converters
{
    /// <summary>
    /// A bound enum value matching the parameter gives Collapsed, any other gives Visible.
    /// </summary>
    public class NegateEnumToCollapsedVisibilityConverter : IValueConverter
    {
        /// <summary>
        /// Collapsed for a match, Visible otherwise.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return EnumToBooleanConverter.Matches(value, parameter) ? Visibility.Collapsed : Visibility.Visible;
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
