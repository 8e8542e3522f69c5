using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using TORRILOR.View;

namespace PokerClient.UI.Converters
{
    /// <summary>
    /// A game view size matching the parameter (a GameViewSize or its name) gives Visible; any other value gives Collapsed.
    /// </summary>
    public class ViewSizeToCollapsedVisibilityConverter : EnumToCollapsedVisibilityConverter
    {
        /// <summary>
        /// Visible when the view size is the one named.
        /// </summary>
        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value is GameViewSize ? base.Convert(value, targetType, parameter, culture) : Visibility.Collapsed;
        }
    }
}
