/*
 * Maps a card theme's ID string to translated display text. The position of a known ID in the list
 * picks the case in the switch, so the list order and the case numbers must stay matched. For
 * example, "Oval" sits at index 2 and returns the OvalTheme translation.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Data;
using System.Globalization;
using TORRILOR.Localization;

namespace PokerClient.UI.Converters
{
    /// <summary>
    /// Themes are described by their internal ID strings.
    /// This converter translates a theme's ID string into one that is visible to the user on card theme menu item.
    /// </summary>
    public class ThemeNameConverter : IValueConverter
    {
        /// <summary>
        /// Adding a theme needs both a list entry and a matching case. An entry without a case
        /// falls out of the switch and is returned untranslated.
        /// </summary>
        private readonly List<string> translatedThemeNames = new List<string>() {
            "Simple", "Classic", "Oval", "Simple (Four Color)", "Classic (Four Color)", "Oval (Four Color)"
        };

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Non-string values, null and unknown IDs skip the lookup and are returned unchanged.
            if (value is string && translatedThemeNames.Contains((string)value))
            {
                switch (translatedThemeNames.IndexOf((string)value))
                {
                    case 0:
                        return Translator.Translate(TranslationId.SimpleTheme);
                    case 1:
                        return Translator.Translate(TranslationId.ClassicTheme);
                    case 2:
                        return Translator.Translate(TranslationId.OvalTheme);
                    case 3:
                        return Translator.Translate(TranslationId.SimpleThemeFourColor);
                    case 4:
                        return Translator.Translate(TranslationId.ClassicThemeFourColor);
                    case 5:
                        return Translator.Translate(TranslationId.OvalThemeFourColor);
                }

            }
            return value;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Returns the translated display text as it is, not the theme ID it came from.
            return value;
        }
    }
}
