using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using TORRILOR.Game.Common;
using TORRILOR.Game.Poker;
using TORRILOR.Game.Poker.Headers;
using TORRILOR.Util;

namespace PokerClient.UI.Converters
{
    /// <summary>
    /// Formats a decimal amount as money. The parameter names the currency (a CurrencyCode or its
    /// code as text); without one the currency service's base currency is used.
    /// </summary>
    public class DecimalMoneyFormatConverter : IValueConverter
    {
        private readonly CurrencyFormat m_Format;

        /// <summary>
        /// Formats in the user's chosen currency display.
        /// </summary>
        public DecimalMoneyFormatConverter() : this(CurrencyFormat.UserSettings)
        {
        }

        /// <summary>
        /// Formats with the given currency format.
        /// </summary>
        public DecimalMoneyFormatConverter(CurrencyFormat format)
        {
            m_Format = format;
        }

        /// <summary>
        /// The amount formatted in the currency.
        /// </summary>
        public virtual object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null)
            {
                return string.Empty;
            }
            if (value is Money)
            {
                return FormatUtil.FormatCurrency((Money)value, m_Format);
            }
            var svc = CurrencyConversionService.FromService;
            CurrencyCode currency = svc != null ? svc.BaseCurrency : CurrencyCode.Unknown;
            if (parameter is CurrencyCode)
            {
                currency = (CurrencyCode)parameter;
            }
            else if (parameter is string)
            {
                currency = ConvertUtil.ToEnum((string)parameter, currency);
            }
            return FormatUtil.FormatCurrency(currency, System.Convert.ToDecimal(value, CultureInfo.InvariantCulture), m_Format);
        }
        /// <summary>
        /// Not supported: the converter only shows values.
        /// </summary>
        public virtual object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
