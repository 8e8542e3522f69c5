using System;
using System.Globalization;
using TORRILOR.Net;

namespace TORRILOR.Util
{
    /// <summary>
    /// Converts raw values to the enum T: values of T as they are, whole numbers by value, and
    /// texts holding a number or a member name (any case). Only values T defines are accepted;
    /// anything else gives the default.
    /// </summary>
    /// <typeparam name="T">The enum type.</typeparam>
    public class EnumValueConverter<T> : ValueConverter<T>
        where T : struct
    {
        /// <summary>
        /// The shared instance.
        /// </summary>
        public static readonly EnumValueConverter<T> Instance = new EnumValueConverter<T>();

        /// <summary>
        /// Creates a converter; T must be an enum.
        /// </summary>
        protected EnumValueConverter()
        {
            if (!typeof(T).IsEnum)
            {
                throw new InvalidOperationException(typeof(T) + " is not an enum");
            }
        }

        /// <summary>
        /// The value as T, default(T) when it cannot be converted.
        /// </summary>
        public T Convert(object val)
        {
            return Convert(val, default(T));
        }

        /// <summary>
        /// The value as T, defValue when it cannot be converted.
        /// </summary>
        public T Convert(object val, T defValue)
        {
            // A message parameter carries its raw value.
            IMsgParameter parameter = val as IMsgParameter;
            if (parameter != null)
            {
                val = parameter.RawValue;
            }

            if (val == null)
            {
                return defValue;
            }

            object result = null;
            try
            {
                if (val is T)
                {
                    result = val;
                }
                else if (val is string)
                {
                    result = Parse(((string)val).Trim());
                }
                else if (val is Enum || val is IConvertible)
                {
                    result = ToEnum(val);
                }
            }
            catch (Exception)
            {
                // Not convertible: result stays null.
            }

            return result != null && IsAccepted((T)result) ? (T)result : defValue;
        }

        /// <summary>
        /// Whether a converted value is returned; here only values T defines.
        /// </summary>
        protected virtual bool IsAccepted(T value)
        {
            return Enum.IsDefined(typeof(T), value);
        }

        /// <summary>
        /// Parses a number or one or more member names separated by ',' or '|'; null if neither.
        /// </summary>
        private static object Parse(string text)
        {
            long signed;
            if (long.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out signed))
            {
                return Enum.ToObject(typeof(T), signed);
            }
            ulong unsigned;
            if (ulong.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out unsigned))
            {
                return Enum.ToObject(typeof(T), unsigned);
            }

            T parsed;
            return text.Length > 0 && Enum.TryParse(text.Replace('|', ','), true, out parsed) ? (object)parsed : null;
        }

        /// <summary>
        /// A whole number (or another enum's value) as T; null for fractional or non-numeric
        /// values.
        /// </summary>
        private static object ToEnum(object val)
        {
            switch (System.Convert.GetTypeCode(val))
            {
                case TypeCode.SByte:
                case TypeCode.Int16:
                case TypeCode.Int32:
                case TypeCode.Int64:
                    return Enum.ToObject(typeof(T), System.Convert.ToInt64(val, CultureInfo.InvariantCulture));
                case TypeCode.Byte:
                case TypeCode.UInt16:
                case TypeCode.UInt32:
                case TypeCode.UInt64:
                    return Enum.ToObject(typeof(T), System.Convert.ToUInt64(val, CultureInfo.InvariantCulture));
                case TypeCode.Single:
                case TypeCode.Double:
                case TypeCode.Decimal:
                    decimal number = System.Convert.ToDecimal(val, CultureInfo.InvariantCulture);
                    return number == decimal.Truncate(number)
                        ? Enum.ToObject(typeof(T), decimal.ToInt64(number))
                        : null;
                default:
                    return null;
            }
        }
    }
}
