/*
 * Turns a bound KeyValuePair<string, int> into localized text. The key and the number are passed
 * as the arguments of the ReelMinBet translation.
 */
using System.Collections.Generic;

namespace PokerClient.UI.Converters
{
    using System;
    using System.Globalization;
    using System.Windows.Data;

    using TORRILOR.Localization;

    public class GoldCardOddsConverter : IValueConverter
    {
        public object Convert(object value, Type type, object parameter, CultureInfo culture)
        {
            // Any bound value other than a boxed KeyValuePair<string, int>, including null, makes
            // this cast throw.
            var pair = (KeyValuePair<string, int>)(value);
            return new TranslatedText(TranslationId.ReelMinBet, pair.Key, pair.Value).ToString();
        }

        public object ConvertBack(object value, Type type, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
