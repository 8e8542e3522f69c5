/*
 * Runs one TCP link on two threads. The caller's thread runs Connect and writes frames, while a
 * background read loop reads each preamble and body, parses them and dispatches the message.
 * Connect starts the loop, sends the hello when connecting, then blocks until Dispatch completes
 * the hand-shake or Close gives up, and only then raises OnConnected. Every write passes through
 * WriteRaw under m_SendLock, which also guards switching the cipher on and the per-second byte
 * counts. Close is the one shutdown path. The loop's exit calls it and then RaiseDisconnect, which
 * fires OnDisconnect at most once and only after OnConnected.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using TORRILOR.IO;
using TORRILOR.IO.Buffers;
using TORRILOR.Util;
using TORRILOR.Util.Patterns;

namespace TORRILOR.Net.Impl
{
    /// <summary>
    /// A TCP connection speaking the game servers' message format. A frame is a preamble (length
    /// and its complement), the message id with its complement and an option byte, then the body
    /// (NetMsgSerializeHelper); a preamble whose length is 0xFACE is a keep-alive with no body.
    /// The hand-shake: the connecting end sends ClientPublicKeyWithProtocolVersion (version, its
    /// cipher key), the answering end replies ServerSessionKey in the old layout (no option byte,
    /// text parameters: its key, its version). From then on every byte both ways goes through the
    /// ICryptoStream cipher, and binary parameters are read when the other end speaks version 2.
    /// </summary>
    public class PokerNetConnection : DisposableBase, IConnection
    {
        /// <summary>The protocol version this end speaks.</summary>
        public const int PROTOCOL_VERSION = 2;

        /// <summary>
        /// A preamble length equal to this marks a keep-alive, which is why WriteFrame refuses a
        /// message whose length would equal it.
        /// </summary>
        private const ushort KEEP_ALIVE_MARK = 0xFACE;
        /// <summary>
        /// Bounds the wait for the TCP connect in OpenSocket.
        /// </summary>
        private const int CONNECT_TIMEOUT_MS = 10000;
        /// <summary>
        /// Bounds Connect's wait for the hand-shake and Dispatch's wait for OnConnected to finish.
        /// </summary>
        private const int HANDSHAKE_TIMEOUT_MS = 15000;

        private static readonly LogChannel s_Log = Log.FindOrCreate("Net");

        private readonly HostAndPort m_Host;
        /// <summary>
        /// True for a socket taken from a listener. It decides which hand-shake message this end
        /// sends and which one it accepts.
        /// </summary>
        private readonly bool m_bAnswering;
        /// <summary>
        /// Keeps frames from interleaving and guards switching the cipher on and the send-rate
        /// counters.
        /// </summary>
        private readonly object m_SendLock = new object();
        /// <summary>
        /// One cipher serves both directions. EncryptKey is this end's key, sent in the hand-shake.
        /// DecryptKey is set from the other end's key, and Enabled switches both ReadExact and
        /// WriteRaw over.
        /// </summary>
        private readonly ICryptoStream m_Crypto = new CryptoCake2();
        private readonly BufferPool m_BufferPool = new BufferPool();
        /// <summary>
        /// Set by Dispatch when the hand-shake completes, or by Close. Connect waits on it and then
        /// checks IsConnected to tell which happened.
        /// </summary>
        private readonly ManualResetEvent m_HandShakeDone = new ManualResetEvent(false);
        // Set once OnConnected has run (or the connection closed): messages that follow the
        // hand-shake at once wait for it, so no one receives before being told it is connected.
        private readonly ManualResetEvent m_ConnectedDone = new ManualResetEvent(false);

        private Socket m_Socket;
        private NetworkStream m_Stream;
        private Stream m_In;
        /// <summary>
        /// Volatile because the read thread moves it to ProcessingMessages and Close moves it to
        /// Disconnected, while any thread reads it through IsConnected.
        /// </summary>
        private volatile ProtocolState m_State = ProtocolState.Disconnected;
        /// <summary>
        /// Only recorded so a failure log says at which step reading failed.
        /// </summary>
        private ProtocolReadState m_ReadState = ProtocolReadState.None;
        /// <summary>
        /// One bit per ProtocolFeature value, written by SetFeature and tested by HasFeature.
        /// </summary>
        private volatile int m_Features;
        /// <summary>
        /// The first reason given to Close. Later calls keep it, so OnDisconnect and Connect's
        /// exception report what ended the connection first.
        /// </summary>
        private volatile string m_CloseReason;
        /// <summary>
        /// Becomes 1 just before OnConnected is raised. RaiseDisconnect does nothing until then.
        /// </summary>
        private int m_ConnectedRaised;
        /// <summary>
        /// Claimed by RaiseDisconnect's exchange so that OnDisconnect fires at most once.
        /// </summary>
        private int m_DisconnectRaised;
        private DateTime m_LastSend = DateTime.MinValue;
        private DateTime m_LastReceive = DateTime.MinValue;
        /// <summary>
        /// The whole UTC second of the latest write, with the bytes written during it and during
        /// the second before.
        /// </summary>
        private long m_SendSecond;
        private int m_SendBytesThisSecond;
        private int m_SendBytesLastSecond;

        public event ConnectionEvent OnConnected;
        public event ConnectionDisconnectedEvent OnDisconnect;
        public event ConnectionRecMsgEvent OnReceive;
        public event ConnectionEvent OnPongReceived;

        /// <summary>
        /// A connection to the given server; Connect opens it.
        /// </summary>
        public PokerNetConnection(HostAndPort host)
        {
            m_Host = host;
        }

        /// <summary>
        /// Wraps a socket a listener accepted. This end answers the hand-shake; Connect starts it.
        /// </summary>
        public PokerNetConnection(Socket accepted)
        {
            if (accepted == null)
                throw new ArgumentNullException("accepted");
            // Taken from the accepted socket so that Host and the log name the remote end.
            IPEndPoint remote = (IPEndPoint)accepted.RemoteEndPoint;
            m_Host = new HostAndPort(remote.Address.ToString(), remote.Port);
            m_bAnswering = true;
            // Already connected, so Connect skips OpenSocket for this end.
            m_Socket = accepted;
        }

        #region IConnection

        public HostAndPort Host
        {
            get { return m_Host; }
        }

        /// <summary>True once the hand-shake is done, until the connection ends.</summary>
        public bool IsConnected
        {
            get { return m_State == ProtocolState.ProcessingMessages; }
        }

        public DateTime LastSendTime
        {
            get { return m_LastSend; }
        }

        public DateTime LastReceiveTime
        {
            get { return m_LastReceive; }
        }

        /// <summary>
        /// The length field has 16 bits.
        /// </summary>
        public int MaximumMessageSize
        {
            get { return ushort.MaxValue; }
        }

        /// <summary>
        /// Bytes sent during the last whole second.
        /// </summary>
        public int BytesSentPerSecond
        {
            get
            {
                lock (m_SendLock)
                {
                    // Example: if the latest write fell in second 100 and now is 100, the total
                    // from second 99 is the last whole second. At 101 the total of second 100 is
                    // reported. At 102 or later nothing was sent in the last whole second, so the
                    // result is 0.
                    long second = DateTime.UtcNow.Ticks / TimeSpan.TicksPerSecond;
                    if (second == m_SendSecond)
                        return m_SendBytesLastSecond;
                    return second == m_SendSecond + 1 ? m_SendBytesThisSecond : 0;
                }
            }
        }

        /// <summary>
        /// Opens the socket (or takes the accepted one), runs the hand-shake and raises OnConnected.
        /// Blocks until the hand-shake is done.
        /// </summary>
        /// <exception cref="ProtocolException">The hand-shake failed or timed out.</exception>
        /// <exception cref="SocketException">The server cannot be reached.</exception>
        public void Connect()
        {
            CheckNotDisposed();
            // A connecting end that already holds a socket has run Connect before, even if Close
            // has since put the state back to Disconnected.
            if (m_State != ProtocolState.Disconnected || (!m_bAnswering && m_Socket != null))
                throw new InvalidOperationException("A connection connects once");

            if (!m_bAnswering)
                m_Socket = OpenSocket(m_Host);
            // Disables Nagle's algorithm so small frames such as Ping go out at once.
            m_Socket.NoDelay = true;
            // The stream owns the socket, so closing one closes the other.
            m_Stream = new NetworkStream(m_Socket, true);
            // Only reads are buffered. WriteRaw writes to m_Stream directly.
            m_In = new BufferedStream(m_Stream, 8192);
            m_LastReceive = m_LastSend = DateTime.UtcNow;

            // The connecting end writes binary from the start and reads binary once the answer
            // says the other end can; the answering end does both from the start.
            SetFeature(ProtocolFeature.MessageOptions, true);
            SetFeature(ProtocolFeature.WriteBinaryParameters, true);
            SetFeature(ProtocolFeature.ReadBinaryParameters, m_bAnswering);
            m_State = ProtocolState.ProcessingHandShake;
            // The loop must be reading before the hello goes out so the answer is caught. As a
            // background thread it does not keep the process alive.
            new Thread(ReadLoop) { IsBackground = true, Name = "PokerNetConnection " + m_Host }.Start();

            if (!m_bAnswering)
            {
                // Written in clear through WriteFrame, since Send refuses to write before the
                // hand-shake. The version comes first and the key second, the order Dispatch
                // expects on the answering end.
                IMsgWriteable hello = CreateMsg(PokerMsg.ClientPublicKeyWithProtocolVersion, SessionID.Empty);
                hello.AddParam(PROTOCOL_VERSION);
                hello.AddParam(Convert.ToBase64String(m_Crypto.EncryptKey));
                WriteFrame(hello);
            }

            // IsConnected is checked because Close also sets the event. In that case
            // m_CloseReason, set by that Close, explains the failure.
            if (!m_HandShakeDone.WaitOne(HANDSHAKE_TIMEOUT_MS) || !IsConnected)
            {
                string reason = m_CloseReason ?? "hand-shake timed out";
                // Ends the read loop. Its RaiseDisconnect does nothing, because OnConnected was
                // never raised.
                Close(reason);
                throw new ProtocolException("Hand-shake with " + m_Host + " failed: " + reason);
            }

            // Set before the handlers run, so a read loop that ends during them raises
            // OnDisconnect itself.
            Interlocked.Exchange(ref m_ConnectedRaised, 1);
            Raise(() => { var h = OnConnected; if (h != null) h(this); });
            // Releases Dispatch, which holds every ordinary message until this point so that
            // OnReceive never comes before OnConnected.
            m_ConnectedDone.Set();
            // The far end may have gone while the handlers ran.
            if (!IsConnected)
                RaiseDisconnect();
        }

        /// <summary>
        /// Closes the socket. OnDisconnect follows (once) when the connection had been connected.
        /// </summary>
        public void Close(string reason = null)
        {
            // Only the first reason is kept.
            if (m_CloseReason == null)
                m_CloseReason = reason ?? "closed";
            // Set before the socket closes, so the read loop does not log the exception that the
            // closed socket causes.
            m_State = ProtocolState.Disconnected;
            Socket socket = m_Socket;
            if (socket != null)
            {
                try
                {
                    // Shutdown can throw on a socket that is already down, and the socket is
                    // closed next anyway.
                    socket.Shutdown(SocketShutdown.Both);
                }
                catch (Exception)
                {
                    // already gone
                }
                socket.Close();
            }
            // Wakes a Connect waiting for the hand-shake and a Dispatch waiting for OnConnected.
            m_HandShakeDone.Set();
            m_ConnectedDone.Set();
        }

        public IMsgWriteable CreateMsg(PokerMsg msgId, SessionID sessionid)
        {
            // The message keeps this connection so it can be sent through it later. The session id
            // is stored in its string form.
            return new WriteOnlyNetMsg(this, msgId) { SessionID = sessionid.ToString() };
        }

        /// <exception cref="InvalidOperationException">Not connected.</exception>
        public void Send(IMsgWriteable msg)
        {
            if (msg == null)
                throw new ArgumentNullException("msg");
            // Until the hand-shake finishes, only Connect writes, through WriteFrame directly.
            if (!IsConnected)
                throw new InvalidOperationException("Not connected to " + m_Host);
            WriteFrame(msg);
        }

        /// <summary>
        /// Sends Ping; the other end answers Pong, which raises OnPongReceived.
        /// </summary>
        public void SendPing()
        {
            Send(CreateMsg(PokerMsg.Ping, SessionID.Empty));
        }

        #endregion

        /// <summary>
        /// Sends the keep-alive frame (0xFACE), which the other end drops.
        /// </summary>
        public void SendKeepAlive()
        {
            if (!IsConnected)
                return;
            // A keep-alive is only a preamble: the mark and its complement, low byte first, with
            // no body. WriteRaw still encrypts it once the cipher is on.
            byte[] frame = new byte[4];
            WriteUInt16(frame, 0, KEEP_ALIVE_MARK);
            WriteUInt16(frame, 2, (ushort)(KEEP_ALIVE_MARK ^ 0xffff));
            WriteRaw(frame, frame.Length);
        }

        internal bool HasFeature(ProtocolFeature feature)
        {
            // Feature n is bit n. For example, a feature valued 2 tests the mask 1 << 2 = 4.
            return (m_Features & (1 << (int)feature)) != 0;
        }

        internal BufferPool BufferPool
        {
            get { return m_BufferPool; }
        }

        protected override void Dispose(bool disposing)
        {
            // Closing releases the socket and wakes any waiting thread, and the read loop then
            // ends on its own.
            if (disposing)
                Close("disposed");
            base.Dispose(disposing);
        }

        private void SetFeature(ProtocolFeature feature, bool on)
        {
            int bit = 1 << (int)feature;
            m_Features = on ? (m_Features | bit) : (m_Features & ~bit);
        }

        private static Socket OpenSocket(HostAndPort host)
        {
            IPAddress[] addresses = Dns.GetHostAddresses(host.Host);
            if (addresses.Length == 0)
                throw new SocketException((int)SocketError.HostNotFound);
            // An IPv4 address is preferred. Otherwise the first address returned is used.
            IPAddress address = Array.Find(addresses, a => a.AddressFamily == AddressFamily.InterNetwork) ?? addresses[0];

            Socket socket = new Socket(address.AddressFamily, SocketType.Stream, ProtocolType.Tcp);
            try
            {
                // BeginConnect with a bounded wait gives the connect a timeout. On timeout, the
                // catch below closes the socket, which also abandons the pending attempt.
                IAsyncResult pending = socket.BeginConnect(address, host.Port, null, null);
                if (!pending.AsyncWaitHandle.WaitOne(CONNECT_TIMEOUT_MS))
                    throw new SocketException((int)SocketError.TimedOut);
                socket.EndConnect(pending);
                return socket;
            }
            catch
            {
                socket.Close();
                throw;
            }
        }

        #region Reading

        private void ReadLoop()
        {
            string reason = null;
            try
            {
                // The preamble buffer and its reader are reused for every frame, so the position
                // is reset before each parse.
                byte[] preamble = new byte[ProtocolPreample.SIZE_BYTES];
                BinaryReader preambleReader = new BinaryReader(new MemoryStream(preamble));
                while (true)
                {
                    m_ReadState = ProtocolReadState.ReadHeader;
                    // Blocks until a whole preamble arrives. ReadExact also decrypts it once the
                    // cipher is on.
                    ReadExact(preamble, preamble.Length);
                    m_LastReceive = DateTime.UtcNow;

                    m_ReadState = ProtocolReadState.ProcessHeader;
                    ProtocolHeader header = new ProtocolHeader();
                    preambleReader.BaseStream.Position = 0;
                    // Only the preamble is parsed here, and its length says how many body bytes
                    // follow.
                    NetMsgSerializeHelper.ReadHeader(this, preambleReader, ref header, true, false);
                    // A keep-alive has no body, so the loop goes straight to the next preamble. It
                    // has already counted as a receive above.
                    if (header.Preample.Length == KEEP_ALIVE_MARK)
                        continue;
                    // A body shorter than this cannot hold the rest of the header parsed below.
                    // The throw ends the connection.
                    if (header.Preample.Length < ProtocolIdentifier.SIZE_BYTES - 1)
                        throw new ProtocolException("Message shorter than its header");

                    m_ReadState = ProtocolReadState.ReadBody;
                    // The pooled buffer goes back to the pool at the end of this block, which
                    // comes after Dispatch has run the handlers.
                    using (BitBuffer body = m_BufferPool.Create(header.Preample.Length))
                    {
                        body.SetLength(header.Preample.Length);
                        ReadExact(body.GetBuffer(), header.Preample.Length);

                        m_ReadState = ProtocolReadState.ProcessBody;
                        body.Position = 0;
                        // The rest of the header is read from the start of the body, and then the
                        // body is parsed into a message.
                        NetMsgSerializeHelper.ReadHeader(this, body.Reader, ref header, false, true);
                        IMsgReadable msg = NetMsgSerializeHelper.ReadBody(this, ref header, body.Reader);
                        Dispatch(msg);
                    }
                }
            }
            catch (EndOfStreamException)
            {
                // ReadExact throws this when the other end closes the stream, whether mid-frame or
                // between frames.
                reason = "closed by " + m_Host;
            }
            catch (Exception e)
            {
                reason = e.Message;
                // A Close from this end leaves the state Disconnected, so the exception its closed
                // socket causes is not logged.
                if (m_State != ProtocolState.Disconnected)
                    s_Log.Warning(e, "Connection to " + m_Host + " failed in " + m_ReadState);
            }
            finally
            {
                // Every exit from the loop closes the connection and then raises OnDisconnect. A
                // reason already given to Close wins over this one.
                Close(reason);
                RaiseDisconnect();
            }
        }

        private void ReadExact(byte[] buffer, int count)
        {
            int done = 0;
            while (done < count)
            {
                // Read may return fewer bytes than asked, so the loop continues; a return of zero
                // means the stream ended.
                int n = m_In.Read(buffer, done, count - done);
                if (n <= 0)
                    throw new EndOfStreamException();
                done += n;
            }
            // Decrypts the whole chunk in place once it is complete, so the preamble and then the
            // body are decrypted in the order they arrived.
            if (m_Crypto.Enabled)
                m_Crypto.Decrypt(buffer, 0, count);
        }

        private void Dispatch(IMsgReadable msg)
        {
            switch (msg.MsgID)
            {
                case PokerMsg.ServerSessionKey:
                    // Only the connecting end, still in the hand-shake, takes this as the answer.
                    // Otherwise it falls through to the checks below.
                    if (!m_bAnswering && m_State == ProtocolState.ProcessingHandShake)
                    {
                        // The parameters are the other end's key, then its version.
                        if (msg.ParamCount < 2)
                            throw new ProtocolException("ServerSessionKey without key and version");
                        m_Crypto.DecryptKey = Convert.FromBase64String(msg[0].ToString(string.Empty));
                        // Binary parameters are read only from an end at version 2 or later. A
                        // version 1 answer keeps text parsing for the rest of the connection.
                        SetFeature(ProtocolFeature.ReadBinaryParameters, msg[1].ToInt(0) >= 2);
                        // Taken under the send lock so the cipher cannot switch on between another
                        // writer's check of Enabled and its write.
                        lock (m_SendLock)
                        {
                            m_Crypto.Enabled = true;
                        }
                        // Set before the event so Connect's IsConnected check sees the new state
                        // as soon as it wakes.
                        m_State = ProtocolState.ProcessingMessages;
                        m_HandShakeDone.Set();
                        return;
                    }
                    break;

                case PokerMsg.ClientPublicKeyWithProtocolVersion:
                    if (m_bAnswering && m_State == ProtocolState.ProcessingHandShake)
                    {
                        if (msg.ParamCount < 2)
                            throw new ProtocolException("ClientPublicKeyWithProtocolVersion without version and key");
                        // Versions below 2 are refused. The throw ends the connection through the
                        // read loop's catch.
                        if (msg[0].ToInt(0) < 2)
                            throw new ProtocolException("Protocol version " + msg[0] + " is not supported");
                        m_Crypto.DecryptKey = Convert.FromBase64String(msg[1].ToString(string.Empty));
                        // The answer goes out in clear and then turns the cipher on for both
                        // directions, so every byte read after this is decrypted.
                        WriteSessionKey();
                        m_State = ProtocolState.ProcessingMessages;
                        m_HandShakeDone.Set();
                        return;
                    }
                    break;

                case PokerMsg.Ping:
                    // Answered from the read thread. A Ping that arrives before the hand-shake
                    // ends falls through and ends the connection.
                    if (IsConnected)
                    {
                        Send(CreateMsg(PokerMsg.Pong, SessionID.Empty));
                        return;
                    }
                    break;

                case PokerMsg.Pong:
                    if (IsConnected)
                    {
                        // A Pong is consumed here and never reaches OnReceive.
                        Raise(() => { var h = OnPongReceived; if (h != null) h(this); });
                        return;
                    }
                    break;
            }

            // During the hand-shake, anything other than the expected reply ends the connection.
            if (!IsConnected)
                throw new ProtocolException("Unexpected " + msg.MsgID + " during the hand-shake");

            // Holds messages that arrive right after the hand-shake until Connect has raised
            // OnConnected. The wait is bounded, after which delivery goes ahead anyway.
            m_ConnectedDone.WaitOne(HANDSHAKE_TIMEOUT_MS);
            // Handlers run on the read thread one message at a time, so the next frame is not read
            // until they return.
            Raise(() => { var h = OnReceive; if (h != null) h(this, new IMsgReadable[] { msg }); });
        }

        #endregion

        #region Writing

        private void WriteFrame(IMsg msg)
        {
            // The whole frame, preamble included, is serialized into a pooled buffer before
            // anything is written.
            using (BitBuffer buffer = m_BufferPool.Create(256))
            {
                BinaryWriter writer = new BinaryWriter(buffer);
                NetMsgSerializeHelper.Write(this, msg, writer);
                writer.Flush();
                // The length field counts the bytes after the preamble.
                int length = (int)buffer.Length - ProtocolPreample.SIZE_BYTES;
                // Above 65535 the length would not fit the 16-bit field. Exactly 0xFACE would read
                // as a keep-alive at the other end, and the body would then be taken as the next
                // preamble.
                if (length > MaximumMessageSize || length == KEEP_ALIVE_MARK)
                    throw new ProtocolException(msg.MsgID + " is too long to send (" + length + " bytes)");
                WriteRaw(buffer.GetBuffer(), (int)buffer.Length);
            }
        }

        /// <summary>
        /// The answer to the hand-shake in the old layout, sent in clear; the cipher starts after it.
        /// </summary>
        private void WriteSessionKey()
        {
            using (MemoryStream frame = new MemoryStream())
            {
                BinaryWriter writer = new BinaryWriter(frame);
                // Placeholders for the length and its complement, patched in once the frame size
                // is known.
                writer.Write((ushort)0);
                writer.Write((ushort)0);
                // The message id and its complement, as in the preamble.
                writer.Write((ushort)PokerMsg.ServerSessionKey);
                writer.Write((ushort)((ushort)PokerMsg.ServerSessionKey ^ 0xffff));
                writer.Write((byte)2);
                // BinaryWriter writes each string with a length prefix, which gives the text
                // parameters of the old layout: this end's key in Base64, then its version.
                writer.Write(Convert.ToBase64String(m_Crypto.EncryptKey));
                writer.Write(PROTOCOL_VERSION.ToString());
                writer.Flush();
                byte[] bytes = frame.ToArray();
                // The length counts everything after the preamble and is patched into the first
                // four bytes low byte first, matching BinaryWriter's byte order.
                ushort length = (ushort)(bytes.Length - ProtocolPreample.SIZE_BYTES);
                WriteUInt16(bytes, 0, length);
                WriteUInt16(bytes, 2, (ushort)(length ^ 0xffff));
                // Writing the frame and enabling the cipher under one lock ensures this frame goes
                // out in clear and every later frame is encrypted, with no write slipping in
                // between.
                lock (m_SendLock)
                {
                    WriteRaw(bytes, bytes.Length);
                    m_Crypto.Enabled = true;
                }
            }
        }

        private void WriteRaw(byte[] data, int count)
        {
            lock (m_SendLock)
            {
                try
                {
                    // Encrypts the caller's array in place, so the same bytes must not be passed
                    // twice.
                    if (m_Crypto.Enabled)
                        m_Crypto.Encrypt(data, 0, count);
                    m_Stream.Write(data, 0, count);
                }
                catch (Exception e)
                {
                    // Only I/O failures close the connection. The exception is rethrown in every
                    // case.
                    if (e is IOException || e is SocketException || e is ObjectDisposedException)
                    {
                        // A partly written or dropped frame leaves the stream unusable.
                        Close("send failed: " + e.Message);
                    }
                    throw;
                }

                DateTime now = DateTime.UtcNow;
                m_LastSend = now;
                long second = now.Ticks / TimeSpan.TicksPerSecond;
                // Rolls the counters when a new second starts. A write in the very next second
                // keeps the finished second's total, and a longer gap means the last whole second
                // had none.
                if (second != m_SendSecond)
                {
                    m_SendBytesLastSecond = second == m_SendSecond + 1 ? m_SendBytesThisSecond : 0;
                    m_SendBytesThisSecond = 0;
                    m_SendSecond = second;
                }
                m_SendBytesThisSecond += count;
            }
        }

        private static void WriteUInt16(byte[] buffer, int offset, ushort value)
        {
            // Little-endian: the low byte comes first.
            buffer[offset] = (byte)value;
            buffer[offset + 1] = (byte)(value >> 8);
        }

        #endregion

        private void RaiseDisconnect()
        {
            // The compare-exchange with equal values is an atomic read, so OnDisconnect only ever
            // follows OnConnected. The exchange lets only the first caller through, whether that
            // is the read loop or Connect.
            if (Interlocked.CompareExchange(ref m_ConnectedRaised, 0, 0) == 1 && Interlocked.Exchange(ref m_DisconnectRaised, 1) == 0)
            {
                string reason = m_CloseReason ?? "closed";
                Raise(() => { var h = OnDisconnect; if (h != null) h(this, reason); });
            }
        }

        /// <summary>
        /// A failing handler is logged; it does not end the connection.
        /// </summary>
        private void Raise(System.Action raise)
        {
            try
            {
                // A throwing handler is caught here, so it cannot stop the read loop or fail
                // Connect once the hand-shake has succeeded.
                raise();
            }
            catch (Exception e)
            {
                s_Log.Error(e, "Connection event handler failed");
            }
        }
    }
}
