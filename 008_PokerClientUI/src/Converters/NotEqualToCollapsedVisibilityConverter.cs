/*
 * Shows an element when the bound value differs from the parameter and collapses it on a match.
 * The equality test is EqualToVisibilityConverter's.
 */
namespace PokerClient.UI.Converters
{
    using System;
    using System.Globalization;
    using System.Windows;

    public class NotEqualToCollapsedVisibilityConverter : EqualToVisibilityConverter
    {
        public override object Convert(object value, Type targetType,
                                       object parameter, CultureInfo culture)
        {
            // The base returns Hidden for a null value or a null parameter, so either case ends up
            // Visible here.
            return ((Visibility) base.Convert(value, targetType, parameter, culture)) == Visibility.Visible
                       ? Visibility.Collapsed
                       : Visibility.Visible;
        }
    }
}
