using System;
using System.Globalization;

namespace TORRILOR.Util
{
    /// <summary>
    /// Converts raw values to bool: bools as they are, numbers as non-zero, and the texts
    /// "true"/"false", "yes"/"no", "y"/"n", "on"/"off" (any case) or a number.
    /// </summary>
    public sealed class BoolConverter : ValueConverter<bool>
    {
        /// <summary>
        /// The shared instance.
        /// </summary>
        public static readonly BoolConverter Instance = new BoolConverter();

        private BoolConverter()
        {
        }

        /// <summary>
        /// The value as bool, false when it cannot be converted.
        /// </summary>
        public bool Convert(object val)
        {
            return Convert(val, false);
        }

        /// <summary>
        /// The value as bool, defValue when it cannot be converted.
        /// </summary>
        public bool Convert(object val, bool defValue)
        {
            if (val is bool)
            {
                return (bool)val;
            }

            string text = val as string;
            if (text != null)
            {
                text = text.Trim();
                switch (text.ToLowerInvariant())
                {
                    case "true": case "yes": case "y": case "on": return true;
                    case "false": case "no": case "n": case "off": return false;
                }

                double number;
                if (double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out number))
                {
                    return number != 0;
                }
                return defValue;
            }

            IConvertible convertible = val as IConvertible;
            if (convertible != null)
            {
                try
                {
                    return convertible.ToBoolean(CultureInfo.InvariantCulture);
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
