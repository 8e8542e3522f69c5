using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using System.Windows.Media;

namespace PokerClient.UI.Converters
{
    /// <summary>
    /// Gives a SolidColorBrush's colour; back, a brush of the colour.
    /// </summary>
    public class SolidBrushToColorConverter : IValueConverter
    {
        /// <summary>
        /// The brush's colour.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            SolidColorBrush brush = value as SolidColorBrush;
            return brush != null ? brush.Color : Colors.Transparent;
        }
        /// <summary>
        /// A brush of the colour.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value is Color ? new SolidColorBrush((Color)value) : null;
        }
    }
}
