/*
 * Inverts the base converter's result. Visible becomes Collapsed, and any other result becomes
 * Visible.
 */
namespace PokerClient.UI.Converters
{
    using System;
    using System.Globalization;
    using System.Windows;

    public class NegateBoolToCollapsedVisibilityConverter : BoolToCollapsedVisibilityConverter
    {
        public override object Convert(object value, Type targetType,
                                       object parameter, CultureInfo culture)
        {
            // The base result must be a boxed Visibility for this cast to succeed.
            return ((Visibility) base.Convert(value, targetType, parameter, culture)) == Visibility.Visible
                       ? Visibility.Collapsed
                       : Visibility.Visible;
        }
    }
}
