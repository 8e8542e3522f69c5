using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace PokerClient.UI.Converters
{
    /// <summary>
    /// Shows a number as text, with a dash in place of zero.
    /// </summary>
    public class ZeroToDashConverter : IValueConverter
    {
        /// <summary>
        /// The text shown for zero.
        /// </summary>
        protected virtual string ZeroText
        {
            get { return "-"; }
        }

        /// <summary>
        /// The number's text, or the zero text.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null)
            {
                return ZeroText;
            }
            try
            {
                if (System.Convert.ToDecimal(value, CultureInfo.InvariantCulture) == 0)
                {
                    return ZeroText;
                }
            }
            catch (Exception)
            {
                // Not a number: shown as it is.
            }
            return string.Format(culture, parameter as string ?? "{0}", value);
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
