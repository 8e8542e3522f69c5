/*
 * Stands in for IConnection wherever messages are built but never travel. It reports an empty
 * host, never connected and MinValue times, and Send, SendPing, Close and Dispose do nothing.
 * Connect throws, so code that needs a live link fails there instead of waiting for events that
 * never come.
 */
using System;

namespace TORRILOR.Net
{
    /// <summary>
    /// A connection to nowhere, the sender of offline messages (replays, fakes): it never
    /// connects, and what is sent through it goes nowhere.
    /// </summary>
    public class DummyConnection : IConnection
    {
#pragma warning disable 67 // a dummy raises nothing
        /// <summary>
        /// The events exist only to fulfil IConnection, so handlers may be attached but are never
        /// called.
        /// </summary>
        public event ConnectionEvent OnConnected;
        public event ConnectionDisconnectedEvent OnDisconnect;
        public event ConnectionRecMsgEvent OnReceive;
        public event ConnectionEvent OnPongReceived;
#pragma warning restore 67

        public HostAndPort Host
        {
            get { return HostAndPort.Empty; }
        }

        public bool IsConnected
        {
            get { return false; }
        }

        public DateTime LastSendTime
        {
            get { return DateTime.MinValue; }
        }

        public DateTime LastReceiveTime
        {
            get { return DateTime.MinValue; }
        }

        public int MaximumMessageSize
        {
            // Matches the 16-bit length limit of PokerNetConnection, so messages sized here would
            // also fit a real link.
            get { return ushort.MaxValue; }
        }

        public int BytesSentPerSecond
        {
            get { return 0; }
        }

        public void Connect()
        {
            throw new NotSupportedException("A dummy connection does not connect");
        }

        public void Close(string reason = null)
        {
        }

        public IMsgWriteable CreateMsg(PokerMsg msgId, SessionID sessionid)
        {
            // Messages are still created so callers can fill in parameters as usual.
            return new Impl.DummyMsg(msgId);
        }

        public void Send(IMsgWriteable msg)
        {
        }

        public void SendPing()
        {
        }

        public void Dispose()
        {
        }
    }
}
