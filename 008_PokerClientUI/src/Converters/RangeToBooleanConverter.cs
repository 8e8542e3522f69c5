using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace PokerClient.UI.Converters
{
    /// <summary>
    /// True when the bound number lies within the parameter's range "min,max" (both ends included).
    /// </summary>
    public class RangeToBooleanConverter : IValueConverter
    {
        /// <summary>
        /// Whether the value is in range.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            string[] range = (parameter as string ?? string.Empty).Split(',', ';');
            double number, min, max;
            if (value == null || range.Length != 2
                || !double.TryParse(range[0], NumberStyles.Float, CultureInfo.InvariantCulture, out min)
                || !double.TryParse(range[1], NumberStyles.Float, CultureInfo.InvariantCulture, out max))
            {
                return false;
            }
            try
            {
                number = System.Convert.ToDouble(value, CultureInfo.InvariantCulture);
            }
            catch (Exception)
            {
                return false;
            }
            return number >= min && number <= max;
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
