using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace PokerClient.UI.Converters
{
    /// <summary>
    /// Formats a buy-in amount (a double or any number) as money in the parameter's currency.
    /// </summary>
    public class BuyInConverter : DecimalMoneyFormatConverter
    {
        /// <summary>
        /// The buy-in formatted as money.
        /// </summary>
        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return base.Convert(value == null ? null : (object)System.Convert.ToDecimal(value, CultureInfo.InvariantCulture), targetType, parameter, culture);
        }
    }
}
