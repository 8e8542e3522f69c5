/*
 * Turns an integer nesting level into a left margin of 19 units per level, for indenting tree-like
 * rows.
 */
namespace PokerClient.UI.Converters
{
    using System;
    using System.Globalization;
    using System.Windows;
    using System.Windows.Data;

    public class LevelToIndentConverter : IValueConverter
    {
        public object Convert(object o, Type type,
                              object parameter, CultureInfo culture)
        {
            // The bound value must be a boxed int. For example, level 2 gives Thickness(38, 0, 0,
            // 0).
            return new Thickness(((int) o)*IndentSize, 0, 0, 0);
        }

        public object ConvertBack(object o, Type type,
                                  object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }

        private const double IndentSize = 19.0;
    }
}
