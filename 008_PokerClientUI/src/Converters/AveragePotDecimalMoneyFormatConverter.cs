/*
 * Formats a ring game's average pot as money by passing its AveragePot and its currency name, as
 * the parameter, to the base money converter; any other value goes to the base unchanged.
 */
using System;
using System.Globalization;
using TORRILOR.Game.Poker.Headers;
using TORRILOR.Util;

namespace PokerClient.UI.Converters
{
    public class AveragePotDecimalMoneyFormatConverter : DecimalMoneyFormatConverter
    {
        public override object Convert(object value, System.Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null)
            {
                // A null value gives the literal "0" without calling the base converter.
                return "0";
            }

            if (value is RingGameHeader)
            {
                var temp = value as RingGameHeader;
                return base.Convert(temp.AveragePot, targetType, temp.Currency.ToString(), culture);
            } 
            
            return base.Convert(value, targetType, parameter, culture);
        }
    }
}
