/*
 * Stands in for a message: it stores positional parameters as strings under a fixed message ID and
 * reports fixed values for session, sender and lookup-table use. Key-value adds, ranged AddParams
 * and indexer writes do nothing, and BinaryBlob is always null. Only AddParam and the params-array
 * AddParams change ParamCount.
 */
using System.Collections.Generic;
using TORRILOR.IO.Buffers;
using TORRILOR.Net;
using TORRILOR.Util.Patterns;

namespace TORRILOR.Net.Impl
{
	class DummyMsg : DisposableBase, IMsgWriteable
    {
        PokerMsg m_ID;
        List<StringMsgParameter> m_Params;

        public DummyMsg(PokerMsg id)
        {
            m_ID = id;
            m_Params = new List<StringMsgParameter>();
        }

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
		public string SessionID
		{
			// Always the same placeholder text, and assignments are discarded.
			get { return "000-000-000"; }
			set {}
		}
		public IConnection Sender
		{
			// Builds a new DummyConnection on every read, so two reads never return the same
			// object.
			get { return new DummyConnection(); }
		}
		public bool UsesLookupTable
		{
			get { return false; }
		}

		public IMsgParameter this[int index]
		{
			// Reads from the string list; an index outside 0..ParamCount-1 throws
			// ArgumentOutOfRangeException.
			get { return m_Params[index]; }
			set { /*not supported*/ }
		}

		public IMsgParameter[] CopyParams(int offset, int count)
		{
			// Builds an array of count null entries without reading the stored parameters; a
			// negative count throws OverflowException.
			return new IMsgParameter[count];
		}

		public void AddParam(string p)
		{
			m_Params.Add(new StringMsgParameter(p));
		}

		public void AddParam(bool p)
		{
			// Every value type goes through ToString, so a bool is stored as "True" or "False".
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
			// float, double and decimal use the current culture's ToString, so the decimal
			// separator follows the thread culture; for example, 1.5 may be stored as "1,5".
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
        
        // Key Value Pairs -----------------------------------------------------

		public void AddKeyValueParam(string key, string p)
		{
			//not supported
		}

		/// <summary>
		/// Key-value overloads discard both arguments and leave ParamCount unchanged.
		/// </summary>
		public void AddKeyValueParam(string key, bool p)
        {
            //not supported
        }

		public void AddKeyValueParam(string key, int p)
        {
           //not supported
        }

		public void AddKeyValueParam(string key, uint p)
        {
           //not supported
        }

		public void AddKeyValueParam(string key, long p)
        {
           //not supported
        }

		public void AddKeyValueParam(string key, ulong p)
        {
            //not supported
        }

		public void AddKeyValueParam(string key, float p)
        {
            //not supported
        }

		public void AddKeyValueParam(string key, double p)
        {
           //not supported
        }

		public void AddKeyValueParam(string key, decimal p)
        {
            //not supported
        }
        
        // Int Keys ------------------------------------------------------------

		public void AddKeyValueParam(int key, string p)
		{
			//not supported
		}

		public void AddKeyValueParam(int key, bool p)
        {
            //not supported
        }

		public void AddKeyValueParam(int key, int p)
        {
           //not supported
        }

		public void AddKeyValueParam(int key, uint p)
        {
           //not supported
        }

		public void AddKeyValueParam(int key, long p)
        {
           //not supported
        }

		public void AddKeyValueParam(int key, ulong p)
        {
            //not supported
        }

		public void AddKeyValueParam(int key, float p)
        {
            //not supported
        }

		public void AddKeyValueParam(int key, double p)
        {
            //not supported
        }

		public void AddKeyValueParam(int key, decimal p)
        {
           //not supported
        }
        
		public void AddParams(params string[] p)
		{
			// Adds each string in order through AddParam(string); passing a null array throws
			// NullReferenceException at the foreach.
			foreach (string pl in p)
			{
				AddParam(pl);
			}
		}

		/// <summary>
		/// The ranged overload adds nothing, whatever the offset and count.
		/// </summary>
		public void AddParams(string[] p, int offset, int count)
		{
			//not supported
		}
        
        // Message as arrays ---------------------------------------------------

		public BitBuffer BinaryBlob
		{
			get { return null; }
		}
    }
}
