using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace PokerClient.UI.Converters
{
    /// <summary>
    /// Compares two numbers: the bound value with the parameter, or the first bound value with the
    /// second in a multi-binding. True when the first is greater; anything not a number gives false.
    /// </summary>
    public class GreaterThanConverter : IValueConverter, IMultiValueConverter
    {
        /// <summary>
        /// Whether the comparison result (negative, zero, positive) passes the test.
        /// </summary>
        protected virtual bool Test(int comparison)
        {
            return comparison > 0;
        }

        private bool Compare(object first, object second)
        {
            try
            {
                return first != null && second != null && Test(System.Convert.ToDouble(first, CultureInfo.InvariantCulture).CompareTo(System.Convert.ToDouble(second, CultureInfo.InvariantCulture)));
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// The test of value against parameter.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return Compare(value, parameter);
        }

        /// <summary>
        /// The test of the first value against the second.
        /// </summary>
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            return values != null && values.Length >= 2 && Compare(values[0], values[1]);
        }
        /// <summary>
        /// Not supported: the converter only shows values.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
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
