using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace PokerClient.UI.Converters
{
    /// <summary>
    /// Formats a number as a decimal with the parameter as the numeric format ("N2", "0.##"...); "G" when none.
    /// </summary>
    public class DecimalFormatConverter : IValueConverter
    {
        /// <summary>
        /// The formatted number.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null)
            {
                return string.Empty;
            }
            try
            {
                return System.Convert.ToDecimal(value, CultureInfo.InvariantCulture).ToString(parameter as string ?? "G", culture);
            }
            catch (Exception)
            {
                return value.ToString();
            }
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
