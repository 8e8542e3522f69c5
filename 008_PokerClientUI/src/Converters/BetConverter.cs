using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using TORRILOR.Game.Common;
using TORRILOR.Game.Poker.Headers;
using TORRILOR.Game.Poker.Zones;
using TORRILOR.Service;
using TORRILOR.Util;

namespace PokerClient.UI.Converters
{
    /// <summary>
    /// Converts a PokerTableZone and input value into amount usable for betting purposes.
    /// <para>Converter is real awkward though, instances of this converter should really be singletons
    /// especially in the case when these converters are specified in the XAML. Currently because of ConverterParameter
    /// hacks refer to BetConverterContext class, this is not possible, but if that issue can be resolved converters
    /// should be permanent singletons</para>
    /// </summary> 
    public sealed class BetConverter : IMultiValueConverter
    {
        /// <summary>
        /// Clamping is fixed per instance, so one instance cannot serve both clamped and unclamped
        /// bindings unless the property is changed.
        /// </summary>
        public BetConverter(bool enableClamping)
        {
            EnableClamping = enableClamping;
        }

        public bool EnableClamping { get; set; }

        public object Convert( object[] values, Type targetType, object parameter, CultureInfo culture )
        {
            // Expects values[0] as the amount and values[1] as the PokerTableZone; the result is
            // returned in the player's display currency.
            var amount = 0.0M;

            // we won't know result till end, so just return something. This is the early exit.
            if ( values.Length < 2 )
            {
                // Too few bindings resolved yet: returns default(T) for value types and null
                // otherwise, so a binding never receives a wrong type.
                return targetType.IsValueType ? Activator.CreateInstance( targetType ) : null;
            }

            // avoids rounding errors returning some values we don't expect with low precsion converison
            if ( !( values[ 0 ] is Decimal ) )
            {
                // Non-decimal input is parsed from its text, not cast through double.
                amount = ConvertUtil.ToDecimal(values[ 0 ].ToString());
            }
            else 
            {
                amount = (Decimal)values[ 0 ];
            }
            
            // Notice we can't pass zone along as a reset can destroy zone, so use it first
            var table = values[ 1 ] as PokerTableZone;
            if ( table == null )
            {
                return targetType.IsValueType ? Activator.CreateInstance( targetType ) : null;
            }

            if ( table.IsFractionalBetAllowed == false )
            {
                // On tables without fractional bets the amount is truncated toward negative
                // infinity, for example 12.75 becomes 12.
                amount = Math.Floor( amount );
            }

            // enable clamping for bet convert
            if ( EnableClamping )
            {
                // Clamping happens in table currency, before conversion, so the table limits stay
                // in the units they are defined in.
                amount = MathUtil.Clamp(table.MinimumBet, amount, table.MaximumBet);
            }
            // Tournament amounts are chips and are never converted.
            if (table.Game.Header is TournamentHeader == false)
            {
                CurrencyConversionService currency = CurrencyConversionService.FromService;
                // if we have players and spectators from 2 different currencies the player currency takes over
                if( currency.ConversionRequired( table.DisplayCurrency ) )
                    amount = currency.Convert(
                        table.DisplayCurrency,
                        currency.DisplayCurrency,
                        amount ).Amount;
            }

            // handle straight conversion to string, no extra processing
            if (targetType ==typeof(string))
            {
                // With no string parameter the text is fixed to table precision, for example 12.5
                // gives "12.50", or "12" when fractions are not allowed; any parameter gives the
                // raw decimal text.
                if (String.IsNullOrEmpty(parameter as String))
                {
                    return amount.ToString(table.IsFractionalBetAllowed ? "0.00" : "0", CultureInfo.CurrentCulture);
                }
                else
                {
                    return amount.ToString();
                }
            }

            // Handle standard types
            if (targetType == typeof(decimal))
            {
                return amount;
            }

            if (targetType == typeof(double))
            {
                return (double)amount;
            }

            if (targetType == typeof(int))
            {
                // The cast to int truncates the fraction and throws if the amount lies outside the
                // int range.
                return (int)amount;
            }

            // default to decimal
            return amount;
        }

        /// <summary>
        /// Converter takes output target types as arguments and returns a range of values
        /// </summary>
        /// <param name="value"></param>
        /// <param name="targetTypes"></param>
        /// <returns></returns>
        public Object[] ConvertBack( Object value, Type[] targetTypes, Object parameter, CultureInfo culture )
        {
            // Reverses Convert: text in the display currency is turned back into table currency,
            // and a single decimal is always returned; unparsable input yields 0.
            var amount = 0.0M;
            bool isTournament = false;
            var context = (parameter as BetConverterContext)?.Context;
            // NOTE: we have to first convert the number to a decimal if the value is the string
            if( value != null && decimal.TryParse(RemoveSecondDecimalSubstring( value.ToString() ), NumberStyles.Number, CultureInfo.CurrentCulture, out amount) )            
            {
                CurrencyConversionService currency = CurrencyConversionService.FromService;
                if( currency != null )
                {
                    // Without a table context the base currency is the conversion target.
                    CurrencyCode code = currency.BaseCurrency;
                    // convert only if the context is not a tourney
                    if( context != null && context is PokerTableZone )
                    {
                        isTournament = ( (PokerTableZone)context).Game.Header is TournamentHeader;
                        PokerTableZone zone = context as PokerTableZone;
                        code = zone.DisplayCurrency;
                    }
                    // Tournament tables skip conversion so chip counts come back unchanged.
                    if ( !isTournament && currency.ConversionRequired( code ) )
                        amount = currency.Convert( currency.DisplayCurrency, code, amount ).Amount;
                }
            }
            return new Object[]{ amount };            
        }

        /// <summary>
        /// Cuts the text at the second dot and then at the second comma, for example "1.2.3"
        /// becomes "1.2" and "1,000,5" becomes "1,000".
        /// </summary>
        private static string RemoveSecondDecimalSubstring( string str )
        {
            
            if (String.IsNullOrEmpty(str))
            {
                return str;
            }
            // Handle dots
            int firstIndex;
            int secondIndex;

            if ((firstIndex = str.IndexOf('.')) >= 0)
            {
                if ((secondIndex = str.IndexOf('.', firstIndex + 1)) >= 0)
                {
                    str = str.Substring(0, secondIndex);
                }
            }

            // Handle commas
            if ((firstIndex = str.IndexOf(',' )) >= 0)
            {
                if ((secondIndex = str.IndexOf(',', firstIndex + 1)) >= 0)
                {
                    str = str.Substring(0, secondIndex);
                }
            }

            return str;
        }
    }

    public class BetConverterContext : DependencyObject
    {
        public static readonly DependencyProperty ContextProperty =
            DependencyProperty.Register("Context", typeof(Object), typeof(BetConverterContext));

        public Object Context 
        {
            get { return GetValue(ContextProperty); }
            set { SetValue(ContextProperty, value); }
        }
    }
}
