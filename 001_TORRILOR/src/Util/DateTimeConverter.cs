using System;
using System.Globalization;

namespace TORRILOR.Util
{
    /// <summary>
    /// Converts raw values to DateTime: DateTimes as they are, texts parsed with the invariant
    /// culture first and the current culture second, other convertible values through
    /// Convert.ToDateTime.
    /// </summary>
    public sealed class DateTimeConverter : ValueConverter<DateTime>
    {
        /// <summary>
        /// The shared instance.
        /// </summary>
        public static readonly DateTimeConverter Instance = new DateTimeConverter();

        private DateTimeConverter()
        {
        }

        /// <summary>
        /// The value as DateTime, DateTime.MinValue when it cannot be converted.
        /// </summary>
        public DateTime Convert(object val)
        {
            return Convert(val, DateTime.MinValue);
        }

        /// <summary>
        /// The value as DateTime, defValue when it cannot be converted.
        /// </summary>
        public DateTime Convert(object val, DateTime defValue)
        {
            if (val is DateTime)
            {
                return (DateTime)val;
            }

            string text = val as string;
            if (text != null)
            {
                DateTime result;
                text = text.Trim();
                if (DateTime.TryParse(text, CultureInfo.InvariantCulture, DateTimeStyles.AllowWhiteSpaces, out result) ||
                    DateTime.TryParse(text, CultureInfo.CurrentCulture, DateTimeStyles.AllowWhiteSpaces, out result))
                {
                    return result;
                }
                return defValue;
            }

            IConvertible convertible = val as IConvertible;
            if (convertible != null)
            {
                try
                {
                    return convertible.ToDateTime(CultureInfo.InvariantCulture);
                }
                catch (Exception)
                {
                    // Not convertible: fall through to the default.
                }
            }
            return defValue;
        }
    }
}
