/*
 * Collects typed parameters for an outgoing message and defines the ProtocolHeader struct whose
 * fields carry integrity checks. WriteOnlyNetMsg reports CanRead false and CanWrite true, turns
 * each added value into a typed parameter object appended, in call order, to a single list, and
 * exposes that list internally so other code can serialize it. ToString renders the same list for
 * debug output.
 */
using System.Collections.Generic;
using System.Text;
using TORRILOR.Util;

namespace TORRILOR.Net.Impl
{
    internal class WriteOnlyNetMsg : NetMsgV2, IMsgWriteable, IMsgWithParameters
    {
        /// <summary>
        /// Parameters in the order they were added; ParamCount, Parameters and ToString all read
        /// this one list.
        /// </summary>
        private List<IMsgParameter> m_ParamList;

        public WriteOnlyNetMsg(IConnection sender, PokerMsg id)
            : base(id, sender)
        {
            // A capacity of 10 only presizes the list; more parameters still fit.
            m_ParamList = new List<IMsgParameter>(10);
        }

        public override int ParamCount { get { return m_ParamList.Count; } }

        public override bool CanRead { get { return false; } }

        public override bool CanWrite { get { return true; } }

        public string SessionID
        {
            // Reads and writes m_SessionId, a field declared in the NetMsgV2 base, so the value is
            // the one the base holds.
            get { return m_SessionId;}
            set { this.m_SessionId = value; }
        }

        /// <summary>
        /// Internal access to the live list rather than a copy, so a caller that changes it changes
        /// this message.
        /// </summary>
        internal List<IMsgParameter> Parameters { get { return m_ParamList; } }

        /// <summary>
        /// Each AddParam overload wraps the value in the parameter type for its C# type, so the
        /// chosen overload fixes how the value is typed; for example 5 adds an Int32MsgParameter
        /// and 5L an Int64MsgParameter.
        /// </summary>
        public void AddParam(string p)
        {
            m_ParamList.Add(new StringMsgParameter() {Value = p});
        }

        public void AddParam(bool p)
        {
            m_ParamList.Add(new BoolMsgParameter() { Value = p });
        }

        public void AddParam(int p)
        {
            m_ParamList.Add(new Int32MsgParameter() { Value = p });
        }

        public void AddParam(uint p)
        {
            m_ParamList.Add(new UInt32MsgParameter() { Value = p });
        }

        public void AddParam(long p)
        {
            m_ParamList.Add(new Int64MsgParameter() { Value = p });
        }

        public void AddParam(ulong p)
        {
            m_ParamList.Add(new UInt64MsgParameter() { Value = p });
        }

        public void AddParam(float p)
        {
            m_ParamList.Add(new SingleMsgParameter() { Value = p });
        }

        public void AddParam(double p)
        {
            m_ParamList.Add(new DoubleMsgParameter() { Value = p });
        }

        public void AddParam(decimal p)
        {
            m_ParamList.Add(new DecimalMsgParameter() { Value = p });
        }

        /// <summary>
        /// Each string becomes its own StringMsgParameter, so AddParams("a", "b") adds two
        /// parameters, the same as two AddParam calls.
        /// </summary>
        public void AddParams(params string[] p)
        {
            foreach (string s in p)
            {
                this.m_ParamList.Add(new StringMsgParameter() { Value = s });
            }
        }

        /// <summary>
        /// Adds p[offset] up to p[offset + count - 1]; offset 2 with count 3 adds p[2], p[3] and
        /// p[4]. A range past the array end throws after the earlier items were already added.
        /// </summary>
        public void AddParams(string[] p, int offset, int count)
        {
            for (int i = offset; i < offset + count; i++)
            {
                this.m_ParamList.Add(new StringMsgParameter(p[i]) );
            }
        }

        /// <summary>
        /// String-keyed overloads wrap the typed value in a StringKeyValueMsgParameter; the
        /// int-keyed ones below use KeyValueMsgParameter with a byte key.
        /// </summary>
        public void AddKeyValueParam(string key, string p)
        {
            m_ParamList.Add(new StringKeyValueMsgParameter() { Key = key, Value = new StringMsgParameter() { Value = p } });
        }

        public void AddKeyValueParam(string key, bool p)
        {
            m_ParamList.Add(new StringKeyValueMsgParameter() { Key = key, Value = new BoolMsgParameter() { Value = p } });
        }

        public void AddKeyValueParam(string key, int p)
        {
            m_ParamList.Add(new StringKeyValueMsgParameter() { Key = key, Value = new Int32MsgParameter() { Value = p } });
        }

        public void AddKeyValueParam(string key, uint p)
        {
            m_ParamList.Add(new StringKeyValueMsgParameter() { Key = key, Value = new UInt32MsgParameter() { Value = p } });
        }

        public void AddKeyValueParam(string key, long p)
        {
            m_ParamList.Add(new StringKeyValueMsgParameter() { Key = key, Value = new Int64MsgParameter() { Value = p } });
        }

        public void AddKeyValueParam(string key, ulong p)
        {
            m_ParamList.Add(new StringKeyValueMsgParameter() { Key = key, Value = new UInt64MsgParameter() { Value = p } });
        }

        public void AddKeyValueParam(string key, float p)
        {
            m_ParamList.Add(new StringKeyValueMsgParameter() { Key = key, Value = new SingleMsgParameter() { Value = p } });
        }

        public void AddKeyValueParam(string key, double p)
        {
            m_ParamList.Add(new StringKeyValueMsgParameter() { Key = key, Value = new DoubleMsgParameter() { Value = p } });
        }

        public void AddKeyValueParam(string key, decimal p)
        {
            m_ParamList.Add(new StringKeyValueMsgParameter() { Key = key, Value = new DecimalMsgParameter() { Value = p } });
        }

        public void AddKeyValueParam(int key, string p)
        {
            // The key is cast to byte and keeps only its low eight bits, so 300 becomes 44 and -1
            // becomes 255 unless overflow checking is enabled for the build.
            m_ParamList.Add(new KeyValueMsgParameter() { Key = (byte)key, Value = new StringMsgParameter() { Value = p } });
        }

        public void AddKeyValueParam(int key, bool p)
        {
            m_ParamList.Add(new KeyValueMsgParameter() { Key = (byte)key, Value = new BoolMsgParameter() { Value = p } });
        }

        public void AddKeyValueParam(int key, int p)
        {
            m_ParamList.Add(new KeyValueMsgParameter() { Key = (byte)key, Value = new Int32MsgParameter() { Value = p } });
        }

        public void AddKeyValueParam(int key, uint p)
        {
            m_ParamList.Add(new KeyValueMsgParameter() { Key = (byte)key, Value = new UInt32MsgParameter() { Value = p } });
        }

        public void AddKeyValueParam(int key, long p)
        {
            m_ParamList.Add(new KeyValueMsgParameter() { Key = (byte)key, Value = new Int64MsgParameter() { Value = p } });
        }

        public void AddKeyValueParam(int key, ulong p)
        {
            m_ParamList.Add(new KeyValueMsgParameter() { Key = (byte)key, Value = new UInt64MsgParameter() { Value = p } });
        }

        public void AddKeyValueParam(int key, float p)
        {
            m_ParamList.Add(new KeyValueMsgParameter() { Key = (byte)key, Value = new SingleMsgParameter() { Value = p } });
        }

        public void AddKeyValueParam(int key, double p)
        {
            m_ParamList.Add(new KeyValueMsgParameter() { Key = (byte)key, Value = new DoubleMsgParameter() { Value = p } });
        }

        public void AddKeyValueParam(int key, decimal p)
        {
            m_ParamList.Add(new KeyValueMsgParameter() { Key = (byte)key, Value = new DecimalMsgParameter() { Value = p } });
        }

        /// <summary>
        /// Tostring method used for DEBUG output
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            // create the DebugString 
            StringBuilder output = new StringBuilder();
            // print the Message id
            output.Append(this.MsgID.ToString());
            // Output is the message id followed by each parameter's string in quotes,
            // comma-separated; with two parameters it reads Id("p0","p1"), and with none Id().
            output.Append("(");
            if (m_ParamList.Count > 0)
            {
                output.AppendFormat("\"{0}\"", this.m_ParamList[0]);
            }
            for (int i = 1; i < m_ParamList.Count; i++)
            {
                output.AppendFormat(",\"{0}\"", this.m_ParamList[i]);
            }
            output.Append(")");
            return output.ToString();
        }
    }

    /// <summary>
    /// Fixed header in which two fields each carry a bitwise complement as a check: IsLengthValid
    /// and IsMsgIdValid hold when the check value XOR 0xFFFF equals the field, so a Length of
    /// 0x0010 needs a LengthCheck of 0xFFEF.
    /// </summary>
    public struct ProtocolHeader
    {
        /// <summary>
        /// Preamle is root part of header
        /// </summary>
        public ProtocolPreample Preample;

        /// <summary>
        /// Identifier must always follow Preamle, as its contents depend on the value of the Preamble's HeaderClass property
        /// </summary>
        public ProtocolIdentifier Ident;

        /// <summary>
        /// Is validation of the length ok (must be ok unless a transmission error occured).
        /// </summary>
        public bool IsLengthValid { get {  return Preample.Length == ( Preample.LengthCheck ^ 0xffff ); } }

        /// <summary>
        /// Is validation of the message id ok (must be ok unless a transmission error occured).
        /// </summary>
        public bool IsMsgIdValid { get { return Ident.MsgId == (Ident.MsgIdCheck ^ 0xffff); } }
    }

}
