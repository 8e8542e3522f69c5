using System;
using System.Windows.Data;
using System.Globalization;
using System.Windows.Controls;

namespace PokerClient.UI.Converters
{
    /// <summary>
    /// General purpose converter for getting width of a ListView's column.
    /// Takes the listview as value and returns the width left for its last column if its view is a GridView.
    /// An integer convert parameter is used as minimum width; any other non-null parameter is read, without its last character, as a factor of the listview's width.
    /// </summary>
    public class WidthConverter : IValueConverter
    {
        public object Convert(object value, Type type,
                          object parameter, CultureInfo culture)
        {
            if (value == null)
                return null;

            ListView listView = value as ListView;
            if (listView == null)
                return null;

            GridView gridView = listView.View as GridView;
            int minimumWidth = 0;
            // Any parameter that parses as an integer becomes the minimum width; a parameter that
            // does not parse switches to the factor branch.
            if (parameter != null && !int.TryParse(parameter.ToString(), out minimumWidth))
            {
                // Dots become commas and the last character is dropped before parsing, so "0.5*"
                // gives 0,5, read with a comma decimal separator whatever the culture, and a result
                // of half the listview's width.
                string valString = parameter.ToString().Replace('.', ',');
                double parameterdouble = double.Parse(valString.Substring(0, valString.Length - 1), NumberStyles.Float, new NumberFormatInfo { NumberDecimalSeparator = "," });

                return listView.ActualWidth * parameterdouble;
            }
            if (gridView == null)
                return null;
            double totalwidth = 0;
            // Every column but the last is summed; with columns of 100 and 150 in a 400-wide list,
            // 150 is left.
            for (int i = 0; i < gridView.Columns.Count - 1; i++)
            {
                totalwidth += gridView.Columns[i].ActualWidth;
            }
            double width = listView.ActualWidth - totalwidth;
            // Negative or small remainders are clamped up to the minimum width, which is 0 when no
            // parameter is given.
            if (width > minimumWidth)
                return
                    width;
            return (double)minimumWidth;
        }

        public object ConvertBack(object o, Type type,
                              object parameter, CultureInfo culture)
        {
            // The width is derived from the layout, so it cannot be pushed back.
            throw new NotSupportedException();
        }
    }
}
