using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using System.Windows.Media;

namespace PokerClient.UI.Converters
{
    /// <summary>
    /// Gives the bound colour (or a SolidColorBrush's colour) with the alpha the parameter gives: 0..1
    /// as a fraction, above 1 as 0..255.
    /// </summary>
    public class ColorToAlphaColorConverter : IValueConverter
    {
        /// <summary>
        /// The colour with the new alpha.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            Color color = value is Color ? (Color)value : value is SolidColorBrush ? ((SolidColorBrush)value).Color : Colors.Transparent;
            double alpha;
            if (parameter == null || !double.TryParse(parameter.ToString(), NumberStyles.Float, CultureInfo.InvariantCulture, out alpha))
            {
                return color;
            }
            color.A = (byte)Math.Max(0, Math.Min(255, Math.Round(alpha <= 1 ? alpha * 255 : alpha)));
            return color;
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
