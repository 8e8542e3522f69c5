using System;
using System.ComponentModel;
using System.Globalization;

namespace TORRILOR.Util
{
    /// <summary>
    /// Type converter for a property of a convertible type T (decimal, int, double...): turns
    /// text and other convertible values into T through IConvertible. Text is read with the
    /// invariant culture unless a culture is given, so skin files parse "0.25" the same under
    /// every user locale.
    /// </summary>
    /// <typeparam name="T">The target type.</typeparam>
    public class ConvertibleTypeConverter<T> : TypeConverter, ValueConverter<T>
        where T : IConvertible
    {
        /// <summary>
        /// True for text and any other convertible source.
        /// </summary>
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            return typeof(IConvertible).IsAssignableFrom(sourceType) || base.CanConvertFrom(context, sourceType);
        }

        /// <summary>
        /// Converts the value to T; throws NotSupportedException when it cannot.
        /// </summary>
        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            if (value is IConvertible)
            {
                try
                {
                    return ChangeType(value, culture);
                }
                catch (Exception ex)
                {
                    throw new NotSupportedException("Cannot convert '" + value + "' to " + typeof(T).Name, ex);
                }
            }
            return base.ConvertFrom(context, culture, value);
        }

        /// <summary>
        /// The value as T (invariant culture), default(T) when it cannot be converted.
        /// </summary>
        public T Convert(object val)
        {
            return Convert(val, default(T));
        }

        /// <summary>
        /// The value as T (invariant culture), defValue when it cannot be converted.
        /// </summary>
        public T Convert(object val, T defValue)
        {
            if (val is T)
            {
                return (T)val;
            }
            if (val is IConvertible)
            {
                try
                {
                    return ChangeType(val, null);
                }
                catch (Exception)
                {
                    // Not convertible: fall through to the default.
                }
            }
            return defValue;
        }

        private static T ChangeType(object value, CultureInfo culture)
        {
            string text = value as string;
            if (text != null)
            {
                value = text.Trim();
            }
            return (T)System.Convert.ChangeType(value, typeof(T), culture ?? CultureInfo.InvariantCulture);
        }
    }
}
