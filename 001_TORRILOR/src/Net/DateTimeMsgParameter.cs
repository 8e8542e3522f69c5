using System;
using System.Globalization;

namespace TORRILOR.Net
{
    /// <summary>
    /// System.DateTime wrapper with Unified string parsing, can be used in command parameters. A
    /// time is no number, so the numeric and enum conversions give their default; its text is the
    /// invariant "yyyy-MM-dd HH:mm:ss" that ConvertUtil.PokerNetDateStringToDateTime reads.
    /// </summary>
    public struct DateTimeMsgParameter : IMsgParameter
    {
        public DateTime Value;
        public DateTimeMsgParameter(DateTime val)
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
            return vdefault;
        }

        public uint ToUInt(uint vdefault)
        {
            return vdefault;
        }

        public decimal ToDecimal(decimal vdefault)
        {
            return vdefault;
        }

        public new string ToString(string vdefault)
        {
            return ToString();
        }

        public T ToEnum<T>(T vdefault) where T : struct
        {
            return vdefault;
        }

        public bool ToBool(bool def)
        {
            return def;
        }

        public override string ToString()
        {
            return Value.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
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
