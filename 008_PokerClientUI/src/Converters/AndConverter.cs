using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace PokerClient.UI.Converters
{
    /// <summary>
    /// Combines bool inputs with AND: true only when every input is true (no inputs give false).
    /// </summary>
    public class AndConverter : IMultiValueConverter
    {
        /// <summary>
        /// True when every value is true.
        /// </summary>
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            if (values == null || values.Length == 0)
            {
                return false;
            }
            foreach (object value in values)
            {
                if (!(value is bool && (bool)value))
                {
                    return false;
                }
            }
            return true;
        }
        /// <summary>
        /// Not supported: the combined value cannot be split back.
        /// </summary>
        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
