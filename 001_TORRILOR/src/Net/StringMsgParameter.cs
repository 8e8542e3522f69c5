using System;
using System.Globalization;
using TORRILOR.Util;

namespace TORRILOR.Net
{
    /// <summary>
    /// System.String wrapper with Unified string parsing, can be used in command parameters. Text
    /// is parsed with the invariant culture, the wire format; anything that does not parse gives
    /// the default passed in.
    /// </summary>
    public struct StringMsgParameter : IMsgParameter
    {
        public string Value;
        public StringMsgParameter(string val)
        {
            this.Value = val;
        }

        #region IMsgParameter
        public object RawValue
        {
            get { return Value; }
        }

        /// <summary>
        /// Reads an integer; decimal text ("2.75", how decimals travel) is truncated toward zero.
        /// </summary>
        public int ToInt(int vdefault)
        {
            int result;
            if (Value != null && int.TryParse(Value.Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out result))
                return result;
            decimal d = ToDecimal(decimal.MinValue);
            return (d != decimal.MinValue && d >= int.MinValue && d <= int.MaxValue) ? (int)d : vdefault;
        }

        public uint ToUInt(uint vdefault)
        {
            uint result;
            if (Value != null && uint.TryParse(Value.Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out result))
                return result;
            decimal d = ToDecimal(-1m);
            return (d >= 0 && d <= uint.MaxValue) ? (uint)d : vdefault;
        }

        public decimal ToDecimal(decimal vdefault)
        {
            decimal result;
            if (Value != null && decimal.TryParse(Value.Trim(), NumberStyles.Number, CultureInfo.InvariantCulture, out result))
                return result;
            return vdefault;
        }

        /// <summary>
        /// A null or empty text gives vdefault.
        /// </summary>
        public new string ToString(string vdefault)
        {
            return ConvertUtil.ToString(Value, vdefault);
        }

        /// <summary>
        /// By member name (case ignored) or number.
        /// </summary>
        public T ToEnum<T>(T vdefault) where T : struct
        {
            return ConvertUtil.ToEnum<T>(Value, vdefault);
        }

        /// <summary>
        /// true/false, yes/no, on/off, y/n or a number (non-zero is true); anything else gives def.
        /// </summary>
        public bool ToBool(bool def)
        {
            return ConvertUtil.ToBool(Value, def);
        }

        public override string ToString()
        {
            return Value ?? string.Empty;
        }

        /// <summary>
        /// Splits "key=value" at the first IMsgConstants.KEYVAL_SEP. Text without a separator has
        /// an empty key and the whole text as its value.
        /// </summary>
        public void ToKeyValue(out string key, out IMsgParameter val)
        {
            string text;
            ToKeyValue_String(out key, out text);
            val = new StringMsgParameter(text);
        }

        /// <summary>
        /// As the string form; a key that is not a number from 0 to 255 gives 0.
        /// </summary>
        public void ToKeyValue(out byte key, out IMsgParameter val)
        {
            string text;
            ToKeyValue(out text, out val);
            if (!byte.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out key))
                key = 0;
        }

        public void ToKeyValue_String(out string key, out string val)
        {
            string text = ToString();
            int sep = text.IndexOf(IMsgConstants.KEYVAL_SEP);
            key = sep < 0 ? string.Empty : text.Substring(0, sep);
            val = sep < 0 ? text : text.Substring(sep + 1);
        }
        #endregion
    }
}
