using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace PokerClient.UI.Converters
{
    /// <summary>
    /// Picks one of two texts given as the parameter "WhenTrue,WhenFalse" by the bound bool.
    /// </summary>
    public class BoolToConverterParameterConverter : IValueConverter
    {
        /// <summary>
        /// The first part for true, the second for false.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            string[] parts = (parameter as string ?? string.Empty).Split(',');
            bool flag = value is bool && (bool)value;
            return flag ? parts[0] : (parts.Length > 1 ? parts[1] : string.Empty);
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
