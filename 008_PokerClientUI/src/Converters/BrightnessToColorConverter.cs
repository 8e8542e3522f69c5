using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using System.Windows.Media;

namespace PokerClient.UI.Converters
{
    /// <summary>
    /// Scales the colour given as the parameter (a Color or its text; white when none) by the bound
    /// brightness factor: 1 keeps it, 0 gives black, above 1 brightens up to full channels.
    /// </summary>
    public class BrightnessToColorConverter : IValueConverter
    {
        /// <summary>
        /// The scaled colour.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            Color color = parameter is Color ? (Color)parameter : Colors.White;
            if (parameter is string)
            {
                color = (Color)ColorConverter.ConvertFromString((string)parameter);
            }
            double factor = value == null ? 1.0 : System.Convert.ToDouble(value, CultureInfo.InvariantCulture);
            Func<byte, byte> scale = c => (byte)Math.Max(0, Math.Min(255, Math.Round(c * factor)));
            return Color.FromArgb(color.A, scale(color.R), scale(color.G), scale(color.B));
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
