/*
 * Shows an element when the bound value differs from the parameter and hides it with Hidden on a
 * match.
 */
namespace PokerClient.UI.Converters
{
    using System;
    using System.Globalization;
    using System.Windows;

    public class NotEqualToVisibilityConverter : EqualToVisibilityConverter
    {
        public override object Convert(object value, Type targetType,
                                       object parameter, CultureInfo culture)
        {
            // A null value or parameter makes the base return Hidden, which becomes Visible here.
            return ((Visibility)base.Convert(value, targetType, parameter, culture)) == Visibility.Visible
                       ? Visibility.Hidden
                       : Visibility.Visible;
        }
    }
}
