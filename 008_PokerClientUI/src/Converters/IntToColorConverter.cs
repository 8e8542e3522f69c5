/*
 * Turns a packed integer color into an opaque "#FFRRGGBB" string. A negative input returns the
 * ConverterParameter unchanged as a fallback.
 */
namespace PokerClient.UI.Converters
{
    using System;
    using System.Globalization;
    using System.Windows.Data;

    public class IntToColorConverter : System.Windows.Data.IValueConverter
    {
        public object Convert(object value, Type targetType,
                              object parameter, CultureInfo culture)
        {
            int input = (int) value;
            if (input < 0)
                return parameter;
            // The low byte is red, the next byte is green and the third byte is blue, and the top
            // byte is ignored. For example, 0x0033CC gives "#FFCC3300".
            return string.Format("#FF{0:X2}{1:X2}{2:X2}", (input & 0xFF), ((input >> 8) & 0xFF), ((input >> 16) & 0xFF));
        }

        public object ConvertBack(object value, Type targetType,
                                  object parameter, CultureInfo culture)
        {
            // Binding back always yields 0, whatever the input.
            return 0;
        }


    }
}
