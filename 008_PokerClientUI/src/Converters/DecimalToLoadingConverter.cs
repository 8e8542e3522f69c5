using System;
using System.Globalization;
using System.Windows.Data;

namespace PokerClient.UI.Converters
{
    /// <summary>
    /// Simple converter that creates a boolean based on a
    /// decimal value
    /// </summary>
    public class DecimalToLoadingConverter : IValueConverter
    {
        public object Convert(object o, Type type, object parameter, CultureInfo culture)
        {
            // A zero amount means the data is still loading; the cast throws when the value is not
            // a boxed decimal.
            return (decimal)o == 0M;
        }

        public object ConvertBack(object o, Type type, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
