using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace PokerClient.UI.Converters
{
    /// <summary>
    /// Formats a table's average pot from a multi-binding: the first value is the RingGameHeader or the
    /// amount, the optional second the currency.
    /// </summary>
    public class AveragePotMultiFormatConverter : IMultiValueConverter
    {
        private static readonly AveragePotDecimalMoneyFormatConverter s_Converter = new AveragePotDecimalMoneyFormatConverter();

        /// <summary>
        /// The average pot formatted as money.
        /// </summary>
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            if (values == null || values.Length == 0)
            {
                return "0";
            }
            object currency = values.Length > 1 && values[1] != null ? values[1].ToString() : null;
            return s_Converter.Convert(values[0], targetType, currency, culture);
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
