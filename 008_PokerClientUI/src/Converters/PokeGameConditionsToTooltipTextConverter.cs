using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using TORRILOR.Game.Common;
using TORRILOR.Game.Poker;
using TORRILOR.Game.Poker.Headers;
using TORRILOR.Localization;
using TORRILOR.Util;

namespace PokerClient.UI.Converters
{
    /// <summary>
    /// Gives the translated text of a game's condition (turbo speed); empty for others.
    /// </summary>
    public class PokeGameConditionsToTooltipTextConverter : IValueConverter
    {
        /// <summary>
        /// The condition's text.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            PokerGameHeader header = value as PokerGameHeader;
            return header != null && header.IsTurbo ? Translator.Translate(TranslationId.DialogWaitlist_TurboSpeed) : string.Empty;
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
