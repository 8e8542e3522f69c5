using System.Globalization;

namespace TORRILOR.Net
{
    /// <summary>
    /// System.UInt64 wrapper with Unified string parsing, can be used in command parameters
    /// </summary>
    public struct UInt64MsgParameter : IMsgParameter
    {
        public ulong Value;
        public UInt64MsgParameter(ulong val)
        {
            this.Value = val;
        }

        #region IMsgParameter
        public object RawValue
        {
            get { return Value; }
        }

        /// <summary>
        /// A value outside the int range gives vdefault.
        /// </summary>
        public int ToInt(int vdefault)
        {
            return MsgParameterConvert.ToInt(Value, vdefault);
        }

        /// <summary>
        /// A negative value, or one above uint.MaxValue, gives vdefault.
        /// </summary>
        public uint ToUInt(uint vdefault)
        {
            return MsgParameterConvert.ToUInt(Value, vdefault);
        }

        public decimal ToDecimal(decimal vdefault)
        {
            return Value;
        }

        public new string ToString(string vdefault)
        {
            return ToString();
        }

        /// <summary>
        /// The number must name a defined member of T (or defined flag bits); otherwise vdefault.
        /// </summary>
        public T ToEnum<T>(T vdefault) where T : struct
        {
            return Util.ConvertUtil.ToEnum<T>(ToString(), vdefault);
        }

        /// <summary>
        /// Any value other than zero is true; def is not used.
        /// </summary>
        public bool ToBool(bool def)
        {
            return Value != 0;
        }

        public override string ToString()
        {
            return Value.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// A scalar has no key, so it reports an empty key (0 in the byte form) and itself as the value.
        /// </summary>
        public void ToKeyValue(out string key, out IMsgParameter val)
        {
            key = string.Empty;
            val = this;
        }

        public void ToKeyValue(out byte key, out IMsgParameter val)
        {
            key = 0;
            val = this;
        }

        public void ToKeyValue_String(out string key, out string val)
        {
            key = string.Empty;
            val = ToString();
        }
        #endregion
    }
}
