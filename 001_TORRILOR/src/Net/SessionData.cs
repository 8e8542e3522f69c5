/*
 * Wraps float, double and decimal values, plus byte-keyed and string-keyed pairs, behind the
 * IMsgParameter conversions so a message parameter can be read as int, uint, decimal, enum, bool
 * or invariant-culture text. The three numeric wrappers convert by casting their stored value. The
 * two key-value containers pass every conversion on to their inner Value and add the key only in
 * ToString and the ToKeyValue outputs. ToKeyValue on a numeric wrapper yields an empty or zero key
 * with the wrapper itself as the value. SessionData is an empty abstract base with a protected
 * constructor.
 */
using System;
using System.Net.Sockets;
using System.Runtime.Serialization.Formatters.Binary;
using System.Globalization;

namespace TORRILOR.Net
{
    #region necessary type wrappers for types without useful ToString and Parse implementations

    /// <summary>
    /// System.Single wrapper with Unified string parsing, can be used in command parameters
    /// </summary>
    public struct SingleMsgParameter : IMsgParameter
    {
        /// <summary>
        /// The stored value, read directly by every conversion below; because this is a struct,
        /// changing it on one copy leaves other copies unchanged.
        /// </summary>
        public float Value;
        public SingleMsgParameter(float val)
        {
            this.Value = val;
        }

        #region IMsgParameter
        public object RawValue
        {
            get { return Value; }
        }

        /// <summary>
        /// The vdefault argument is not consulted: the cast truncates toward zero, so 3.7f gives 3
        /// and -2.9f gives -2.
        /// </summary>
        public int ToInt(int vdefault)
        {
            return (int)Value;
        }

        public uint ToUInt(uint vdefault)
        {
            return (uint)Value;
        }

        public decimal ToDecimal(decimal vdefault)
        {
            return (decimal)Value;
        }

        /// <summary>
        /// The vdefault argument is unused, so the text matches the parameterless ToString.
        /// </summary>
        public new string ToString(string vdefault)
        {
            return Value.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Truncates to int before passing to ConvertUtil.ToEnum, so 2.9f is looked up as enum
        /// value 2.
        /// </summary>
        public T ToEnum<T>(T vdefault) where T:struct
        {
            return Util.ConvertUtil.ToEnum<T>((int)Value, vdefault);
        }

        /// <summary>
        /// Only strictly positive values are true; 0, negatives and NaN all give false, and def is
        /// not consulted.
        /// </summary>
        public bool ToBool(bool def)
        {
            return Value > 0;
        }

        /// <summary>
        /// Invariant culture keeps the decimal point a dot, so 1.5f renders as "1.5" whatever the
        /// current locale.
        /// </summary>
        public override string ToString()
        {
            return Value.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// A bare value has no key, so the key is empty and the value is the wrapper itself, boxed
        /// as IMsgParameter.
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

    /// <summary>
    /// System.Double wrapper with Unified string parsing, can be used in command parameters
    /// </summary>
    public struct DoubleMsgParameter : IMsgParameter
    {
        public double Value;
        public DoubleMsgParameter(double val)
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
            return (int)Value;
        }

        public uint ToUInt(uint vdefault)
        {
            return (uint)Value;
        }

        public decimal ToDecimal(decimal vdefault)
        {
            // The explicit double-to-decimal conversion throws OverflowException for NaN,
            // infinities or magnitudes beyond the decimal range, rather than returning vdefault.
            return (decimal)Value;
        }

        public new string ToString(string vdefault)
        {
            return Value.ToString(CultureInfo.InvariantCulture);
        }

        public T ToEnum<T>(T vdefault) where T:struct
        {
            return Util.ConvertUtil.ToEnum<T>((int)Value, vdefault);
        }

        public bool ToBool(bool def)
        {
            return Value > 0;
        }

        public override string ToString()
        {
            return Value.ToString(CultureInfo.InvariantCulture);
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

    /// <summary>
    /// System.Decimal wrapper with Unified string parsing, can be used in command parameters
    /// </summary>
    public struct DecimalMsgParameter : IMsgParameter
    {
        public decimal Value;
        public DecimalMsgParameter(decimal val)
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
            // Unlike the float and double casts, decimal-to-int conversion is always checked:
            // values outside the int range throw OverflowException, while 7.9m truncates to 7.
            return (int)Value;
        }

        public uint ToUInt(uint vdefault)
        {
            return (uint)Value;
        }

        /// <summary>
        /// Returned unchanged, with no conversion.
        /// </summary>
        public decimal ToDecimal(decimal vdefault)
        {
            return Value;
        }

        public new string ToString(string vdefault)
        {
            return Value.ToString(CultureInfo.InvariantCulture);
        }

        public T ToEnum<T>(T vdefault) where T:struct
        {
            return Util.ConvertUtil.ToEnum<T>((int)Value, vdefault);
        }

        public bool ToBool(bool def)
        {
            return Value > 0;
        }

        public override string ToString()
        {
            return Value.ToString(CultureInfo.InvariantCulture);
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

    /// <summary>
    /// Key:byte value container with Unified string parsing, use in chase messages
    /// </summary>
    public struct KeyValueMsgParameter : IMsgParameter
    {
        /// <summary>
        /// The byte key is written before the separator in ToString. The struct has no constructor,
        /// so Value is null until it is assigned, and every forwarded call needs it to be set.
        /// </summary>
        public byte Key;
        public IMsgParameter Value;

        #region IMsgParameter
        /// <summary>
        /// Returns the combined key, separator and value text, not the inner value's RawValue.
        /// </summary>
        public object RawValue
        {
            get { return ToString(); }
        }

        public int ToInt(int vdefault)
        {
            return Value.ToInt(vdefault);
        }

        public uint ToUInt(uint vdefault)
        {
            return Value.ToUInt(vdefault);
        }

        public decimal ToDecimal(decimal vdefault)
        {
            return Value.ToDecimal(vdefault);
        }

        /// <summary>
        /// Passes the call to the inner value, so the key is left out; the parameterless ToString
        /// includes it.
        /// </summary>
        public new string ToString(string vdefault)
        {
            return Value.ToString(vdefault);
        }

        public T ToEnum<T>(T vdefault) where T:struct
        {
            return Value.ToEnum<T>(vdefault);
        }

        public bool ToBool(bool def)
        {
            return Value.ToBool(def);
        }

        /// <summary>
        /// With Key 5 and a DoubleMsgParameter of 1.5, this yields "5", then
        /// IMsgConstants.KEYVAL_SEP, then "1.5".
        /// </summary>
        public override string ToString()
        {
            return Key.ToString() + IMsgConstants.KEYVAL_SEP + Value.ToString();
        }

        public void ToKeyValue(out string key, out IMsgParameter val)
        {
            key = Key.ToString(CultureInfo.InvariantCulture);
            val = Value;
        }

        public void ToKeyValue(out byte key, out IMsgParameter val)
        {
            key = Key;
            val = Value;
        }

        public void ToKeyValue_String(out string key, out string val)
        {
            key = Key.ToString(CultureInfo.InvariantCulture);
            val = Value.ToString();
        }
        #endregion
    }

    /// <summary>
    /// Key:string value container with Unified string parsing, use in chase messages
    /// </summary>
    public struct StringKeyValueMsgParameter : IMsgParameter
    {
        /// <summary>
        /// Free-form key. ToKeyValue with a byte output tries to parse it, so numeric keys work in
        /// both forms.
        /// </summary>
        public string Key;
        public IMsgParameter Value;

        public StringKeyValueMsgParameter(string key, IMsgParameter val)
        {
            Key = key;
            Value = val;
        }

        #region IMsgParameter
        public object RawValue
        {
            get { return ToString(); }
        }

        public int ToInt(int vdefault)
        {
            return Value.ToInt(vdefault);
        }

        public uint ToUInt(uint vdefault)
        {
            return Value.ToUInt(vdefault);
        }

        public decimal ToDecimal(decimal vdefault)
        {
            return Value.ToDecimal(vdefault);
        }

        public new string ToString(string vdefault)
        {
            return Value.ToString(vdefault);
        }

        public T ToEnum<T>(T vdefault) where T : struct
        {
            return Value.ToEnum<T>(vdefault);
        }

        public bool ToBool(bool def)
        {
            return Value.ToBool(def);
        }

        public override string ToString()
        {
            return Key + IMsgConstants.KEYVAL_SEP + Value.ToString();
        }

        public void ToKeyValue(out string key, out IMsgParameter val)
        {
            key = Key;
            val = Value;
        }

        public void ToKeyValue(out byte key, out IMsgParameter val)
        {
            key = 0;
            // On failure TryParse sets key to 0, so "12" gives 12 while "300", "-1" or "abc" give
            // 0. The result is not checked, so a failed parse cannot be told apart from a parsed
            // "0".
            byte.TryParse(Key, out key);
            val = Value;
        }

        public void ToKeyValue_String(out string key, out string val)
        {
            key = Key;
            val = Value.ToString();
        }
        #endregion
    }

    #endregion

    /// <summary>
    /// Empty abstract base: the protected constructor means only derived types can be created, and
    /// the class holds no shared state.
    /// </summary>
    public abstract class SessionData
    {
        protected SessionData()
        {
            
        }
    }

}
