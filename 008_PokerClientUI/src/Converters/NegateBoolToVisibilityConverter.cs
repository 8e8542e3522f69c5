/*
 * Inverts the base converter's result. Visible becomes Hidden, and any other result becomes
 * Visible, so a hidden element still keeps its layout space.
 */
namespace PokerClient.UI.Converters
{
    using System;
    using System.Globalization;
    using System.Windows;

    public class NegateBoolToVisibilityConverter : BoolToVisibilityConverter
    {
        public override object Convert(object value, Type targetType,
                                       object parameter, CultureInfo culture)
        {
            return ((Visibility)base.Convert(value, targetType, parameter, culture)) == Visibility.Visible
                       ? Visibility.Hidden
                       : Visibility.Visible;
        }
    }
}
