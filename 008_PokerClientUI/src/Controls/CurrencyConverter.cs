/*
 * Converts a CurrencyCode to its display symbol through the currency conversion service, for
 * one-way bindings.
 */
using System;
using System.Windows.Data;
using TORRILOR.Game.Common;
using TORRILOR.Service;

namespace PokerClient.UI.Controls
{
    public class CurrencyConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Any other value, including null, becomes an empty string.
            if (!(value is CurrencyCode))
            {
                return string.Empty;
            }

            return ServiceLocator.Get<CurrencyConversionService>().GetCurrencySymbol((CurrencyCode) value);
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
