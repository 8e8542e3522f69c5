using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace PokerClient.UI.Converters
{
    /// <summary>
    /// Formats a percentage held as a float (e.g. 25.25) with one decimal: "25.3%".
    /// </summary>
    public class FloatAsPercentageConverter : IValueConverter
    {
        /// <summary>
        /// The percentage text.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value == null ? string.Empty : System.Convert.ToDouble(value, CultureInfo.InvariantCulture).ToString("0.0", culture) + "%";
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
