namespace TORRILOR.Net
{
    /// <summary>
    /// System.Boolean wrapper with Unified string parsing, can be used in command parameters. As
    /// a number it is 1 or 0, and its text is "1" or "0", which both numbers and ToBool read back.
    /// </summary>
    public struct BoolMsgParameter : IMsgParameter
    {
        public bool Value;
        public BoolMsgParameter(bool val)
        {
            this.Value = val;
        }

        #region IMsgParameter
        public object RawValue
        {
            get { return Value; }
        }

        public int ToInt(int vdefault)
        {
            return Value ? 1 : 0;
        }

        public uint ToUInt(uint vdefault)
        {
            return Value ? 1u : 0u;
        }

        public decimal ToDecimal(decimal vdefault)
        {
            return Value ? 1m : 0m;
        }

        public new string ToString(string vdefault)
        {
            return ToString();
        }

        /// <summary>
        /// The member numbered 1 or 0, or vdefault when T has none.
        /// </summary>
        public T ToEnum<T>(T vdefault) where T : struct
        {
            return Util.ConvertUtil.ToEnum<T>(Value ? 1 : 0, vdefault);
        }

        public bool ToBool(bool def)
        {
            return Value;
        }

        public override string ToString()
        {
            return Value ? "1" : "0";
        }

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
