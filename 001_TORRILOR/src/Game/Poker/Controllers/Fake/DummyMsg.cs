/*
 * Builds an in-memory poker message with no network behind it. It carries a message ID and a list
 * of positional parameters, each stored as a string. Every typed AddParam overload converts its
 * value with ToString and appends it. AddParams with a params array feeds each string through the
 * string overload in order. The indexer then reads the parameters back by position.
 */
using System.Collections.Generic;
using TORRILOR.Net;
using TORRILOR.Util.Patterns;
using TORRILOR.IO.Buffers;

namespace TORRILOR.Game.Poker.Controllers.Fake
{
    /// <summary>
    /// Parameters are held only as StringMsgParameter values, so readers see text regardless of the
    /// type that was added.
    /// </summary>
    internal class DummyMsg : DisposableBase, IMsgWriteable, IMsgWithParameters
    {
        private PokerMsg m_ID;
        private List<StringMsgParameter> m_Params;

        public DummyMsg(PokerMsg id)
        {
            m_ID = id;
            m_Params = new List<StringMsgParameter>();
        }

        # region Implementation of IMsg

        public PokerMsg MsgID
        {
            get { return m_ID; }
        }

        public int ParamCount
        {
            get { return m_Params.Count; }
        }

        public bool CanRead
        {
            get { return true; }
        }

        public bool CanWrite
        {
            get { return true; }
        }

        /// <summary>
        /// Returns the same fixed string on every read, and the setter ignores any value written to
        /// it.
        /// </summary>
        public string SessionID
        {
            get
            {
                return "000-000-000";
            }

            set
            {
            }
        }

        public IConnection Sender
        {
            get
            {
                // Each read constructs a fresh DummyConnection, so two reads never return the same
                // instance.
                return new DummyConnection();
            }
        }

        public bool UsesLookupTable
        {
            get 
            {
                return false;
            }
        }
        #endregion

        #region Implementation of IMsgWithParameters

        /// <summary>
        /// Reading relies on List indexing, so an index outside zero to ParamCount - 1 throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        public IMsgParameter this[int index]
        {
            get 
            {
                return m_Params[index];
            }
            set
            {
            }
        }

        public IMsgParameter[] CopyParams(int offset, int count)
        {
            return new IMsgParameter[count];
        }

        public void AddParam(string p)
        {
            m_Params.Add(new StringMsgParameter(p));
        }

        public void AddParam(bool p)
        {
            m_Params.Add(new StringMsgParameter(p.ToString()));
        }

        public void AddParam(int p)
        {
            m_Params.Add(new StringMsgParameter(p.ToString()));
        }

        public void AddParam(uint p)
        {
            m_Params.Add(new StringMsgParameter(p.ToString()));
        }

        public void AddParam(long p)
        {
            m_Params.Add(new StringMsgParameter(p.ToString()));
        }

        public void AddParam(ulong p)
        {
            m_Params.Add(new StringMsgParameter(p.ToString()));
        }

        public void AddParam(float p)
        {
            // float, double and decimal go through the parameterless ToString, so the text follows
            // the current culture's number format.
            m_Params.Add(new StringMsgParameter(p.ToString()));
        }

        public void AddParam(double p)
        {
            m_Params.Add(new StringMsgParameter(p.ToString()));
        }

        public void AddParam(decimal p)
        {
            m_Params.Add(new StringMsgParameter(p.ToString()));
        }

        public void AddKeyValueParam(string key, string p)
        {
        }

        public void AddKeyValueParam(string key, bool p)
        {
        }

        public void AddKeyValueParam(string key, int p)
        {
        }

        public void AddKeyValueParam(string key, uint p)
        {
        }

        public void AddKeyValueParam(string key, long p)
        {
        }

        public void AddKeyValueParam(string key, ulong p)
        {
        }

        public void AddKeyValueParam(string key, float p)
        {
        }

        public void AddKeyValueParam(string key, double p)
        {
        }

        public void AddKeyValueParam(string key, decimal p)
        {
        }

        public void AddKeyValueParam(int key, string p)
        {
        }

        public void AddKeyValueParam(int key, bool p)
        {
        }

        public void AddKeyValueParam(int key, int p)
        {
        }

        public void AddKeyValueParam(int key, uint p)
        {
        }

        public void AddKeyValueParam(int key, long p)
        {
        }

        public void AddKeyValueParam(int key, ulong p)
        {
        }

        public void AddKeyValueParam(int key, float p)
        {
        }

        public void AddKeyValueParam(int key, double p)
        {
        }

        public void AddKeyValueParam(int key, decimal p)
        {
        }

        /// <summary>
        /// Appends in array order, so the first string becomes index 0 after any parameters added
        /// earlier. Passing a null array throws when the foreach starts.
        /// </summary>
        public void AddParams(params string[] p)
        {
            foreach (string param in p)
            {
                AddParam(param);
            }
        }

        public void AddParams(string[] p, int offset, int count)
        {
        }
        #endregion

        #region Implementation of IMsgReaderWriter

        public BitBuffer BinaryBlob
        {
            get { return null; }
        }
        #endregion
    }
}
