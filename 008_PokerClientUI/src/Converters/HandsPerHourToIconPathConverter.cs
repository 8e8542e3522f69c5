using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace PokerClient.UI.Converters
{
    /// <summary>
    /// Gives the asset ID of the hands-per-hour icon by speed: "Icons/HandsPerHour1" below 50 hands,
    /// 2 below 70, 3 below 90, 4 from 90; none when no hands are counted.
    /// </summary>
    public class HandsPerHourToIconPathConverter : IValueConverter
    {
        /// <summary>
        /// The icon's asset ID.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            decimal hands = value == null ? 0 : System.Convert.ToDecimal(value, CultureInfo.InvariantCulture);
            if (hands <= 0)
            {
                return string.Empty;
            }
            int level = hands < 50 ? 1 : hands < 70 ? 2 : hands < 90 ? 3 : 4;
            return "Icons/HandsPerHour" + level.ToString(CultureInfo.InvariantCulture);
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
