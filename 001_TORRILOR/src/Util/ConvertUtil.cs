using System;
using System.Globalization;
using TORRILOR.Net;

namespace TORRILOR.Util
{
    /// <summary>
    /// Forgiving conversions of text received from the server, the skin or the user. Each method
    /// returns its default when the value is missing or cannot be converted, and never throws.
    /// The "Invariant" forms parse with the invariant culture (the wire format); the others use
    /// the current culture.
    /// </summary>
    public static class ConvertUtil
    {
        /// <summary>
        /// Reads a boolean: a bool, a number (non-zero is true) or one of the words true/false,
        /// yes/no, on/off, y/n (case ignored).
        /// </summary>
        public static bool ToBool(object value, bool vdefault = false)
        {
            if (value == null)
                return vdefault;
            if (value is bool)
                return (bool)value;

            string text = value.ToString().Trim();
            switch (text.ToLowerInvariant())
            {
                case "true": case "yes": case "on": case "y": case "1":
                    return true;
                case "false": case "no": case "off": case "n": case "0":
                    return false;
            }

            double number;
            if (double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out number))
                return number != 0;
            return vdefault;
        }

        /// <summary>
        /// Reads an integer with the current culture's number format.
        /// </summary>
        public static int ToInt(object value, int vdefault = 0)
        {
            if (value is int)
                return (int)value;
            int result;
            if (value != null && int.TryParse(value.ToString().Trim(), NumberStyles.Integer, CultureInfo.CurrentCulture, out result))
                return result;
            return vdefault;
        }

        /// <summary>
        /// Reads an integer in the invariant format.
        /// </summary>
        public static int ToIntInvariant(string value, int vdefault = 0)
        {
            int result;
            return TryToIntInvariant(value, out result) ? result : vdefault;
        }

        /// <summary>
        /// Tries to read an integer in the invariant format; <paramref name="result"/> is 0 on
        /// failure.
        /// </summary>
        public static bool TryToIntInvariant(string value, out int result)
        {
            result = 0;
            return value != null && int.TryParse(value.Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out result);
        }

        /// <summary>
        /// Reads a floating point number with the current culture's number format.
        /// </summary>
        public static double ToDouble(string value, double vdefault = 0)
        {
            double result;
            if (value != null && double.TryParse(value.Trim(), NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.CurrentCulture, out result))
                return result;
            return vdefault;
        }

        /// <summary>
        /// Reads a floating point number in the invariant format ("." as decimal point).
        /// </summary>
        public static double ToDoubleInvariant(string value, double vdefault = 0)
        {
            double result;
            if (value != null && double.TryParse(value.Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out result))
                return result;
            return vdefault;
        }

        /// <summary>
        /// Reads a decimal with the current culture's number format.
        /// </summary>
        public static decimal ToDecimal(string value, decimal vdefault = 0)
        {
            decimal result;
            if (value != null && decimal.TryParse(value.Trim(), NumberStyles.Number, CultureInfo.CurrentCulture, out result))
                return result;
            return vdefault;
        }

        /// <summary>
        /// Reads a decimal in the invariant format ("." as decimal point), as amounts are sent.
        /// </summary>
        public static decimal ToDecimalInvariant(string value, decimal vdefault = 0)
        {
            decimal result;
            if (value != null && decimal.TryParse(value.Trim(), NumberStyles.Number | NumberStyles.AllowExponent, CultureInfo.InvariantCulture, out result))
                return result;
            return vdefault;
        }

        /// <summary>
        /// Reads an enum member by name (case ignored; a flags enum also takes "A, B") or by
        /// number. A number must name a defined member, or for a flags enum consist only of
        /// defined bits.
        /// </summary>
        public static T ToEnum<T>(string value, T vdefault) where T : struct
        {
            if (string.IsNullOrEmpty(value))
                return vdefault;

            string text = value.Trim();
            long number;
            if (long.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out number))
                return ToEnum<T>(number, vdefault);

            T result;
            if (Enum.TryParse(text, true, out result))
                return result;
            return vdefault;
        }

        /// <summary>
        /// Turns a number into an enum member. The number must name a defined member, or for a
        /// flags enum consist only of defined bits; otherwise the default is returned.
        /// </summary>
        public static T ToEnum<T>(int value, T vdefault) where T : struct
        {
            return ToEnum<T>((long)value, vdefault);
        }

        private static T ToEnum<T>(long value, T vdefault) where T : struct
        {
            Type type = typeof(T);
            if (!type.IsEnum)
                return vdefault;

            object candidate;
            try
            {
                candidate = Enum.ToObject(type, value);
            }
            catch (ArgumentException)
            {
                return vdefault;
            }

            if (Enum.IsDefined(type, candidate))
                return (T)candidate;

            if (type.IsDefined(typeof(FlagsAttribute), false))
            {
                long allBits = 0;
                foreach (object member in Enum.GetValues(type))
                    allBits |= Convert.ToInt64(member, CultureInfo.InvariantCulture);
                if ((value & ~allBits) == 0)
                    return (T)candidate;
            }
            return vdefault;
        }

        /// <summary>
        /// The value, or <paramref name="vdefault"/> when it is null or empty.
        /// </summary>
        public static string ToString(string value, string vdefault)
        {
            return string.IsNullOrEmpty(value) ? vdefault : value;
        }

        /// <summary>
        /// The text of each message parameter; a null parameter or a null value gives an empty
        /// string. A null array gives an empty array.
        /// </summary>
        public static string[] ToString(IMsgParameter[] parameters)
        {
            if (parameters == null)
                return new string[0];

            string[] result = new string[parameters.Length];
            for (int i = 0; i < parameters.Length; ++i)
                result[i] = parameters[i] == null ? string.Empty : (parameters[i].ToString(string.Empty) ?? string.Empty);
            return result;
        }

        /// <summary>
        /// Reads the avatar field of a seat record: the level id, then optionally the colour id,
        /// separated by any non-digit character (for example "12:3"). A part that is missing or
        /// not a number gives -1, which means "nothing from the server".
        /// </summary>
        public static void ToAvatarId(string value, out int levelId, out int colorId)
        {
            levelId = -1;
            colorId = -1;
            if (string.IsNullOrEmpty(value))
                return;

            string text = value.Trim();
            int split = 0;
            while (split < text.Length && (char.IsDigit(text[split]) || (split == 0 && text[split] == '-')))
                ++split;

            levelId = ToIntInvariant(text.Substring(0, split), -1);
            if (split < text.Length)
                colorId = ToIntInvariant(text.Substring(split + 1), -1);
        }

        /// <summary>
        /// Reads a date and time as the poker server sends it: the invariant format, such as
        /// "2014-01-31 18:05:00", "2014-01-31T18:05:00Z" or "01/31/2014 18:05:00". An empty or
        /// unreadable value gives <paramref name="vdefault"/>.
        /// </summary>
        public static DateTime PokerNetDateStringToDateTime(string value, DateTime vdefault)
        {
            if (string.IsNullOrEmpty(value))
                return vdefault;

            DateTime result;
            if (DateTime.TryParse(value.Trim(), CultureInfo.InvariantCulture, DateTimeStyles.AllowWhiteSpaces, out result))
                return result;
            return vdefault;
        }
    }
}
