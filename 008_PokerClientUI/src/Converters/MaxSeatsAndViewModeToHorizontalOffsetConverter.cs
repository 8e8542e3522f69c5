using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using TORRILOR.View;

namespace PokerClient.UI.Converters
{
    /// <summary>
    /// Places the first seat of a table: from a multi-binding of the table's seat count and its view
    /// size, with the table width as the parameter, the offset is half a seat's share of the width
    /// (halved again in the mini view).
    /// </summary>
    public class MaxSeatsAndViewModeToHorizontalOffsetConverter : IMultiValueConverter
    {
        /// <summary>
        /// The first seat's horizontal offset.
        /// </summary>
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            int seats = values != null && values.Length > 0 && values[0] is int ? (int)values[0] : 0;
            double width;
            if (seats <= 0 || parameter == null || !double.TryParse(parameter.ToString(), NumberStyles.Float, CultureInfo.InvariantCulture, out width))
            {
                return 0.0;
            }
            double offset = width / seats / 2;
            return values.Length > 1 && values[1] is GameViewSize && (GameViewSize)values[1] == GameViewSize.Mini ? offset / 2 : offset;
        }
        /// <summary>
        /// Not supported: the combined value cannot be split back.
        /// </summary>
        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
