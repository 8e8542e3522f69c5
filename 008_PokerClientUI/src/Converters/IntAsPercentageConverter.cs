using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace PokerClient.UI.Converters
{
    /// <summary>
    /// Formats a whole-number percentage with one decimal: 25 gives "25.0%".
    /// </summary>
    public class IntAsPercentageConverter : IValueConverter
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
