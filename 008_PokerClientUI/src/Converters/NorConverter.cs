/*
 * Multi-binding NOR: the result is true only when every bound value is a bool and none of them is
 * true.
 */
namespace PokerClient.UI.Converters
{
    using System;
    using System.Diagnostics.Contracts;
    using System.Globalization;
    using System.Windows.Data;

    public class NorConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            bool accumulator = false;
            for (int i = 0; i < values.Length; i++)
            {
                // Any non-bool input, such as null, makes the result false at once. An empty array
                // gives true.
                if (!(values[i] is bool))
                    return false;
                if ( (bool)values[i] == true)
                    accumulator = true;
            }

            return !accumulator;
        }


        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            object[] results=new object[targetTypes.Length];
            for (int i = 0; i < results.Length; i++)
            {
                // Binding back pushes the negated value to every source, so true sends false to
                // all of them. A non-bool value sends false to each source.
                results[i] = value is bool ? !((bool) value) : false;
            }
            return results;
        }
    }
}
