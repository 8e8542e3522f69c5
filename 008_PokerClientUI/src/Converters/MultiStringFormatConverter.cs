using System;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Data;

namespace PokerClient.UI.Converters
{
    /// <summary>
    /// Formats the bound values with the parameter as the format text, e.g. "{0} - {1}".
    /// </summary>
    public class MultiStringFormatConverter : IMultiValueConverter
    {
        /// <summary>
        /// The formatted text.
        /// </summary>
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            string format = parameter as string;
            if (format == null)
            {
                format = values == null ? string.Empty : string.Join(" ", new string[values.Length].Select((s, i) => "{" + i + "}"));
            }
            return string.Format(culture, format, values ?? new object[0]);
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
