using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace PokerClient.UI.Converters
{
    /// <summary>
    /// A bound enum value matching the parameter (see EnumToBooleanConverter) gives Visible, any other gives Collapsed.
    /// </summary>
    public class EnumToCollapsedVisibilityConverter : IValueConverter
    {
        /// <summary>
        /// Visible for a match, Collapsed otherwise.
        /// </summary>
        public virtual object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return EnumToBooleanConverter.Matches(value, parameter) ? Visibility.Visible : Visibility.Collapsed;
        }
        /// <summary>
        /// Not supported: the converter only shows values.
        /// </summary>
        public virtual object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
