/*
 * Multi-binding OR: the result is true when any bound value is true. It is false when none is true
 * or when any input is not a bool.
 */
namespace PokerClient.UI.Converters
{
    using System;
    using System.Globalization;
    using System.Windows.Data;

    public class OrConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            bool accumulator = false;
            for (int i = 0; i < values.Length; i++)
            {
                // A single non-bool input, such as null, forces false even if another input is
                // true. An empty array gives false.
                if (!(values[i] is bool))
                    return false;
                accumulator|= (bool) values[i];
            }

            return accumulator;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            object[] results = new object[targetTypes.Length];
            for (int i = 0; i < results.Length; i++)
            {
                // Binding back copies the incoming value unchanged to every source.
                results[i] = value;
            }
            return results;
        }
    }
}
