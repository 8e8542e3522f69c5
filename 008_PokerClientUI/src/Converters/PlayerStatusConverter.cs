/*
 * Converts a PlayerStatus either to text or to a Visibility, depending on IsToVisibility. In text
 * mode, Roundopen becomes the translated Yes and Foldonbb the translated No, while other statuses
 * pass through unchanged. In visibility mode the work is handed to one of two shared enum
 * converters, chosen by FalseVisibility. Values that are not PlayerStatus, and all ConvertBack
 * input, are returned as given.
 */
using System;
using System.Windows.Data;
using System.Globalization;
using TORRILOR.Game.Poker;
using System.Windows;
using TORRILOR.Localization;

namespace PokerClient.UI.Converters
{
    public class PlayerStatusConverter : IValueConverter
    {
        public bool IsToVisibility
        {
            get;
            set;
        }

        public Visibility FalseVisibility
        {
            get;
            set;
        }

        /// <summary>
        /// These defaults mean text mode and the Hidden-based visibility converter.
        /// </summary>
        public PlayerStatusConverter()
        {
            IsToVisibility = false;
            FalseVisibility = Visibility.Hidden;
        }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is PlayerStatus)
            {
                PlayerStatus convertValue = (PlayerStatus)value;
                if (IsToVisibility == false)
                {
                    if (convertValue == PlayerStatus.Roundopen)
                        return Translator.Translate(TranslationId.Yes);
                    else if (convertValue == PlayerStatus.Foldonbb)
                        return Translator.Translate(TranslationId.No);
                    return value;
                }

                // Only the comparison with Hidden matters here: any other FalseVisibility, such as
                // Collapsed, selects the collapsed converter.
                if(FalseVisibility != Visibility.Hidden)
                    return ValueConverters.EnumToCollapsedVisibilityConverter.Convert(convertValue, targetType, parameter, culture);
                else
                    return ValueConverters.EnumToVisibilityConverter.Convert(convertValue, targetType, parameter, culture);
            }

            return value;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value;
        }
    }
}
