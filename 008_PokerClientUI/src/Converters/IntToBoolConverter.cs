using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace PokerClient.UI.Converters
{
    /// <summary>
    /// A whole number other than zero gives true; zero, null or a non-number gives false.
    /// </summary>
    public class IntToBoolConverter : IValueConverter
    {
        /// <summary>
        /// True for a non-zero number.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            try
            {
                return value != null && System.Convert.ToInt64(value, CultureInfo.InvariantCulture) != 0;
            }
            catch (Exception)
            {
                return false;
            }
        }
        /// <summary>
        /// 1 for true, 0 otherwise.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value is bool && (bool)value ? 1 : 0;
        }
    }
}
