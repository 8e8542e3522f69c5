using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace PokerClient.UI.Converters
{
    /// <summary>
    /// Keeps the bound value only when it is of the binding's target type; anything else gives null.
    /// </summary>
    public class InstanceOfConverter : IValueConverter
    {
        /// <summary>
        /// The value when it fits the target type, null otherwise.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value != null && targetType != null && targetType.IsInstanceOfType(value) ? value : null;
        }
        /// <summary>
        /// The value when it fits the source type, null otherwise.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value != null && targetType != null && targetType.IsInstanceOfType(value) ? value : null;
        }
    }
}
