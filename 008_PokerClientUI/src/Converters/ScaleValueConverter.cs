using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace PokerClient.UI.Converters
{
    /// <summary>
    /// Scales a value in 0..1 to the target value given as the parameter (1 when none); back, divides by it.
    /// </summary>
    public class ScaleValueConverter : IValueConverter
    {
        private static double Target(object parameter)
        {
            double target;
            return parameter != null && double.TryParse(parameter.ToString(), NumberStyles.Float, CultureInfo.InvariantCulture, out target) ? target : 1.0;
        }

        /// <summary>
        /// The value times the target.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value == null ? 0.0 : System.Convert.ToDouble(value, CultureInfo.InvariantCulture) * Target(parameter);
        }
        /// <summary>
        /// The value divided by the target.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            double target = Target(parameter);
            return value == null || target == 0 ? 0.0 : System.Convert.ToDouble(value, CultureInfo.InvariantCulture) / target;
        }
    }
}
