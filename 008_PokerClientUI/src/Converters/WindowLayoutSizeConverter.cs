using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using TORRILOR.View;

namespace PokerClient.UI.Converters
{
    /// <summary>
    /// Shows a game view size in the table header templates: as Visibility (Visible when it is the
    /// size the parameter names, Collapsed otherwise) when the target is a Visibility, else as its name.
    /// </summary>
    public class WindowLayoutSizeConverter : IValueConverter
    {
        /// <summary>
        /// The visibility or the name of the size.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (targetType == typeof(Visibility))
            {
                return value is GameViewSize && EnumToBooleanConverter.Matches(value, parameter) ? Visibility.Visible : Visibility.Collapsed;
            }
            return value is GameViewSize ? value.ToString() : string.Empty;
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
