/*
 * Formats money amounts as currency text through FormatUtil.FormatCurrency, using the
 * CurrencyFormat fixed at construction. The same class serves single bindings and multi-bindings.
 * A Money value carries its own currency. A plain decimal starts from the
 * CurrencyConversionService base currency, which can be overridden by the ConverterParameter in
 * the single form or by the second bound value in the multi form. A null input gives an empty
 * string.
 */
using System;

namespace PokerClient.UI.Converters
{
    using System.Diagnostics.Contracts;
    using System.Globalization;
    using System.Windows.Data;
    using TORRILOR.Game.Common;
    using TORRILOR.Service;
    using TORRILOR.Util;

    public class MoneyFormatConverter : IValueConverter, IMultiValueConverter
    {
        /// <summary>
        /// The parameterless constructor lets XAML create the converter, and it uses
        /// default(CurrencyFormat).
        /// </summary>
        public MoneyFormatConverter() : this( default(CurrencyFormat) )
        {
        }

        public MoneyFormatConverter(CurrencyFormat fmt)
        {
            format = fmt;
        }

        public object Convert(object value, Type targetType,
                              object parameter, CultureInfo culture)
        {
            // These Code Contracts postconditions promise a non-null string result.
            Contract.Ensures(Contract.Result<object>() != null);
            Contract.Ensures(Contract.Result<object>() is string);
            if (value != null)
            {
                // A non-null value that is neither Money nor decimal is still formatted, with
                // amount 0 and default(CurrencyCode).
                CurrencyCode currency = default(CurrencyCode);
                decimal amount = 0;
                if (value is Money)
                {
                    currency = ((Money)value).Currency;
                    amount = ((Money)value).Amount;
                }                  
                else if (value is decimal)
                {
                    var svc = CurrencyConversionService.FromService;
                    // When no conversion service is available, a decimal keeps
                    // default(CurrencyCode) unless the parameter names a currency.
                    if (svc != null)
                        currency = svc.BaseCurrency;
                    if (parameter is string)
                        currency = ConvertUtil.ToEnum((string)parameter, currency);
                    amount = (decimal)value;
                }

                return FormatUtil.FormatCurrency(currency, amount, format);
            }
            else
            {
                return string.Empty;
            }
        }

        public object ConvertBack(object value, Type targetType,
                                  object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// In the multi-binding form, values[0] supplies the amount and the optional values[1]
        /// supplies the currency for plain decimals.
        /// </summary>
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            Contract.Ensures(Contract.Result<object>() != null);
            Contract.Ensures(Contract.Result<object>() is string);
            if (values != null && values.Length > 0)
            {
                CurrencyCode currency = default(CurrencyCode);
                decimal amount = 0;
                if (values[0] is Money)
                {
                    currency = ((Money)values[0]).Currency;
                    amount = ((Money)values[0]).Amount;
                }
                else if (values[0] is decimal)
                {
                    var svc = CurrencyConversionService.FromService;
                    if (svc != null)
                        currency = svc.BaseCurrency;
                    if (values.Length > 1)
                    {
                        // A currency in values[1] may be a CurrencyCode or its name as a string.
                        // Other types leave the base currency in place.
                        if (values[1] is CurrencyCode)
                            currency = (CurrencyCode)values[1];
                        else if (values[1] is string)
                            currency = ConvertUtil.ToEnum((string)values[1], currency);
                    }
                    amount = (decimal)values[0];
                }

                return FormatUtil.FormatCurrency(currency, amount, format);
            }
            else
            {
                // A null or empty values array gives an empty string instead of a formatted zero.
                return string.Empty;
            }
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        private readonly CurrencyFormat format;

    }
}
