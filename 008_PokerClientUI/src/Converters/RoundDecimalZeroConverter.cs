using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace PokerClient.UI.Converters
{
    /// <summary>
    /// Rounds a decimal down to whole numbers (1.99 gives 1); the derived converters keep one or two decimals.
    /// </summary>
    public class RoundDecimalZeroConverter : IValueConverter
    {
        private readonly int m_Decimals;

        /// <summary>
        /// Rounds down to a whole number.
        /// </summary>
        public RoundDecimalZeroConverter() : this(0)
        {
        }

        /// <summary>
        /// Rounds down to the given number of decimals.
        /// </summary>
        protected RoundDecimalZeroConverter(int decimals)
        {
            m_Decimals = decimals;
        }

        /// <summary>
        /// The value rounded down.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null)
            {
                return 0m;
            }
            decimal factor = (decimal)Math.Pow(10, m_Decimals);
            return Math.Floor(System.Convert.ToDecimal(value, CultureInfo.InvariantCulture) * factor) / factor;
        }
        /// <summary>
        /// The value as the source type.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value == null ? null : System.Convert.ChangeType(value, Nullable.GetUnderlyingType(targetType) ?? targetType, culture);
        }
    }
}
