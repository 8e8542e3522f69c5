/*
 * Defines the shared state of a message: an id, a sending connection, a session id and a
 * lookup-table flag, which subclasses expose through IMsg. ReadOnlyNetMsg is the type ReadBody
 * builds for incoming data. It holds the decoded parameter array and an optional binary blob,
 * reports that it can be read but not written, and offers indexed access and range copies.
 */
namespace TORRILOR.Net.Impl
{
    using System;
    using System.IO;
    using TORRILOR.Util;
    using TORRILOR.IO.Buffers;
    using TORRILOR.Util.Patterns;

    // Version 2 of the Msg base type
    // added new params like UsesLookupTable and SessionId
    // the BinaryReader & BinaryWriter versions are inherit from this base
    public abstract class NetMsgV2 : DisposableBase, IMsg
    {
        private PokerMsg m_Id;
        private IConnection m_Sender;
        private bool m_bUseLookupTable;

        /// <summary>
        /// Starts as an empty string rather than null, and Write adds a session id only when this
        /// is non-empty.
        /// </summary>
        protected string m_SessionId;

        #region Constructor
        public NetMsgV2(PokerMsg id, IConnection sender)
        {
            m_Id = id;
            m_SessionId = String.Empty;
            m_Sender = sender;
        }
        #endregion

        public abstract int ParamCount { get; }
        public abstract bool CanRead { get; }
        public abstract bool CanWrite { get; }

        #region IMsgProps Members

        public PokerMsg MsgID
        {
            get { return m_Id; }
        }

        public IConnection Sender
        {
            get { return m_Sender; }
        }

        public string SessionID
        {
            get { return m_SessionId; }
            set { m_SessionId = value; }
        }

        public bool UsesLookupTable
        {
            get { return m_bUseLookupTable; }
            set { m_bUseLookupTable = value; }
        }

        #endregion
    }

    public class ReadOnlyNetMsg : NetMsgV2, IMsgReadable
    {
        private IMsgParameter[] m_ParamList;
        private BitBuffer m_Blob;
        private int m_Count;

        #region Constructors
        public ReadOnlyNetMsg(
            IConnection sender,
            PokerMsg id,
            IMsgParameter[] paramList,
            BitBuffer blob)
            : base(id, sender)
        {
            m_ParamList = paramList;
            m_Blob = blob;
            // A null array gives a count of zero, but the indexer and CopyParams would then fail
            // on any access.
            m_Count = m_ParamList != null ? m_ParamList.Length : 0;
        }
        #endregion

        #region Implementation of IMsgReadable
        public override int ParamCount
        {
            get { return m_Count; }
        }

        public override bool CanRead
        {
            get { return true; }
        }

        public override bool CanWrite
        {
            get { return false; }
        }

        public IMsgParameter this[int index]
        {
            get
            {
                // Entries can be null where ReadBody met an unknown type code.
                return m_ParamList[index];
            }
        }

        public BitBuffer BinaryBlob
        {
            get
            {
                return m_Blob;
            }
        }

        /// <summary>
        /// Copies a sub-range of msg parameters.
        /// </summary>
        /// <param name="offset">The parameter offset at where to start copying.</param>
        /// <param name="length">The amount of parameters to copy to the target source.</param>
        public IMsgParameter[] CopyParams(int offset, int length)
        {
            IMsgParameter[] newParams = new IMsgParameter[length];
            // A range past the end of the array makes Array.Copy throw; nothing is clamped.
            Array.Copy(m_ParamList, offset, newParams, 0, length);
            return newParams;
        }
        #endregion

        public override string ToString()
        {
            System.Text.StringBuilder buffer = new System.Text.StringBuilder();

            // append MsgId because its to easily searchable / loggable
            buffer.Append(MsgID.ToString());
            buffer.Append("(");
            // write all parameters as string
            if (m_Count > 0)
                buffer.AppendFormat("\"{0}\"", m_ParamList[0]);

            // Each parameter is formatted with AppendFormat and wrapped in quotes, so two
            // parameters give MsgID("a","b"). A null entry shows as "".
            for (int i = 1; i < m_Count; i++)
                buffer.AppendFormat(",\"{0}\"", m_ParamList[i]);

            buffer.Append(")");
            return buffer.ToString();
        }
    }
}
