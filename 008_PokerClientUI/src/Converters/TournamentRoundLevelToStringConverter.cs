using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using TORRILOR.Localization;

namespace PokerClient.UI.Converters
{
    /// <summary>
    /// Shows a blind level number with its caption, e.g. "Level 3"; zero or less shows a dash.
    /// </summary>
    public class TournamentRoundLevelToStringConverter : IValueConverter
    {
        /// <summary>
        /// The level's text.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            int level = value == null ? 0 : System.Convert.ToInt32(value, CultureInfo.InvariantCulture);
            return level > 0 ? Translator.Translate(TranslationId.WindowInfoTab_Level) + " " + level.ToString(culture) : "-";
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
