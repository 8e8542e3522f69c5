/*
 * Totals the Quantity of every GoldCard in a bound BindableList. When a parameter is given, it is
 * used as a format string with the total as argument {0}, for example "{0} cards" with quantities
 * 2 and 3 gives "5 cards".
 */
namespace PokerClient.UI.Converters
{
    using System;
    using System.Diagnostics.Contracts;
    using System.Globalization;
    using System.Windows.Data;
    using TORRILOR.Model;
    using TORRILOR.Util.Collections;

    public class GoldCardCountConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var cards = value as BindableList<GoldCard>;
            // Any value that is not a BindableList<GoldCard>, including null, is treated as an
            // empty list with a total of 0.
            if (cards == null)
            {
                if (parameter != null)
                    return String.Format(parameter as String, 0);

                return 0;
            }

            // This tells the Code Contracts checker that cards is non-null past the early return.
            Contract.Assume(cards != null);

            int count = 0;
            // The total is a sum of Quantity values, not a count of entries, so two cards with
            // Quantity 4 give 8.
            foreach (GoldCard card in cards)
            {
                count += card.Quantity;
            }

            if (parameter != null)
                return String.Format(parameter as String, count);

            return count;
        }

        public object ConvertBack(object value, Type targetType,
                                          object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
