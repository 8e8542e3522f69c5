using System;

namespace TORRILOR.Util
{
    /// <summary>
    /// Converts raw values to the flags enum T like <see cref="EnumValueConverter{T}"/>, but
    /// accepts any combination of T's flags ("4", 12, "System, Tournament", "System|Tournament").
    /// A value with a bit that no member of T has gives the default.
    /// </summary>
    /// <typeparam name="T">The flags enum type.</typeparam>
    public class FlagEnumValueConverter<T> : EnumValueConverter<T>
        where T : struct
    {
        private static readonly ulong s_AllFlags = GetAllFlags();

        /// <summary>
        /// Creates a converter; T must be an enum.
        /// </summary>
        public FlagEnumValueConverter()
        {
        }

        /// <summary>
        /// Accepts every value made only of bits that T's members use.
        /// </summary>
        protected override bool IsAccepted(T value)
        {
            return (ToBits(value) & ~s_AllFlags) == 0;
        }

        private static ulong GetAllFlags()
        {
            ulong all = 0;
            foreach (object member in Enum.GetValues(typeof(T)))
            {
                all |= ToBits(member);
            }
            return all;
        }

        private static ulong ToBits(object value)
        {
            // Negative values keep their two's-complement bits.
            switch (System.Convert.GetTypeCode(value))
            {
                case TypeCode.SByte:
                case TypeCode.Int16:
                case TypeCode.Int32:
                case TypeCode.Int64:
                    return unchecked((ulong)System.Convert.ToInt64(value));
                default:
                    return System.Convert.ToUInt64(value);
            }
        }
    }
}
