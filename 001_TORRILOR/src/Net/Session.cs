using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;
using TORRILOR.Net.Impl;
using TORRILOR.Util;
using TORRILOR.Util.Patterns;

namespace TORRILOR.Net
{
    /// <summary>
    /// A conversation with one server (the lobby, a table) on behalf of an owner, kept by the
    /// SessionManager. It outlives its connections: a dropped connection is opened again when
    /// EnableAutoReconnect is on (Reconnecting, then ReconnectingPaused after
    /// MAX_RECONNECT_ATTEMPTS failures), and the id the server gave stays with the session.
    /// </summary>
    public abstract class Session : DisposableBase, IHasOwner<ISessionOwner, Session>
    {
        /// <summary>Failed reconnection rounds before the session pauses.</summary>
        public const int MAX_RECONNECT_ATTEMPTS = 5;

        /// <summary>Idle sending time after which a keep-alive frame goes out.</summary>
        public static readonly TimeSpan KeepAliveInterval = TimeSpan.FromSeconds(10);
        /// <summary>Silence from the server after which it is pinged.</summary>
        public static readonly TimeSpan PingInterval = TimeSpan.FromSeconds(20);
        /// <summary>Silence from the server after which the connection counts as dropped.</summary>
        public static readonly TimeSpan DeadConnectionTimeout = TimeSpan.FromSeconds(60);

        private readonly SessionManager m_Manager;
        private readonly bool m_bIsGameServerConnection;
        private readonly SessionStateInfo m_State = new SessionStateInfo(SessionStateValue.Disconnected);
        private readonly object m_ConnectLock = new object();
        private readonly Stopwatch m_PingWatch = new Stopwatch();
        private ISessionOwner m_Owner;
        private SessionID m_ID;
        private IConnection m_Connection;
        private volatile HostAndPort[] m_Hosts = new HostAndPort[0];
        private HostAndPort m_HostInfo;
        private volatile bool m_bClosing;
        private volatile bool m_bReconnecting;
        private int m_ReconnectGeneration;

        public event SessionEvent OnConnected;
        public event SessionEvent OnDisconnect;
        public event SessionEvent OnStateChanged;
        public event SessionMsgRecEvent OnReceive;
        public event SessionMsgSndEvent OnSend;
        public event OwnerEvent OwnerChanged;

        protected Session(SessionManager mgr, ISessionOwner owner, bool isGameServerConnection)
        {
            m_Manager = mgr;
            m_Owner = owner;
            m_bIsGameServerConnection = isGameServerConnection;
            m_ID = SessionID.Empty;
            LastID = SessionID.Empty;
            Name = string.Empty;
        }

        #region Properties

        protected SessionManager Manager
        {
            get { return m_Manager; }
        }

        public ISessionOwner Owner
        {
            get { return m_Owner; }
            protected set
            {
                if (!object.Equals(m_Owner, value))
                {
                    m_Owner = value;
                    var handler = OwnerChanged;
                    if (handler != null)
                        handler(this);
                }
            }
        }

        /// <summary>
        /// The id the server gave; Empty while anonymous. Setting a valid id also keeps it as LastID.
        /// </summary>
        public SessionID ID
        {
            get { return m_ID; }
            protected set
            {
                m_ID = value;
                if (value.IsValid)
                    LastID = value;
            }
        }

        /// <summary>The last valid id the session had.</summary>
        public SessionID LastID { get; protected set; }

        public string Name { get; set; }

        /// <summary>What the owner keeps with the session (a table's state, for instance).</summary>
        public SessionData Data { get; set; }

        /// <summary>The server of the current (or last) connection.</summary>
        public HostAndPort HostInfo
        {
            get { return m_HostInfo; }
        }

        public SessionStateInfo State
        {
            get { return m_State; }
        }

        public bool IsConnected
        {
            get { IConnection c = m_Connection; return c != null && c.IsConnected; }
        }

        /// <summary>True while no server has given the session an id.</summary>
        public bool IsAnonymous
        {
            get { return !m_ID.IsValid; }
        }

        /// <summary>True from CloseConnection until the next connect.</summary>
        public bool IsClosing
        {
            get { return m_bClosing; }
        }

        public bool IsGameServerConnection
        {
            get { return m_bIsGameServerConnection; }
        }

        /// <summary>Open a dropped connection again. Connect sets it; owners turn it off before closing.</summary>
        public bool EnableAutoReconnect { get; set; }

        #endregion

        #region Connecting

        /// <summary>
        /// Connects in the background. The handle is set when the attempt ends, connected or not;
        /// IsConnected tells which.
        /// </summary>
        public WaitHandle Connect(HostAndPort host, bool enableAutoReconnect = false)
        {
            CheckNotDisposed();
            ManualResetEvent done = new ManualResetEvent(false);
            ThreadPool.QueueUserWorkItem(delegate
            {
                try
                {
                    Connect(new HostAndPort[] { host }, enableAutoReconnect);
                }
                catch (Exception e)
                {
                    LogChannel.Warning("Connect to " + host + " failed: " + e.Message);
                }
                finally
                {
                    done.Set();
                }
            });
            return done;
        }

        /// <summary>
        /// Connects to the first host of the list that answers; blocks until connected.
        /// </summary>
        /// <exception cref="Exception">The last host's failure when none answers.</exception>
        public void Connect(HostAndPort[] hosts, bool enableAutoReconnect)
        {
            CheckNotDisposed();
            if (hosts == null || hosts.Length == 0)
                throw new ArgumentException("No host to connect to", "hosts");

            lock (m_ConnectLock)
            {
                m_Hosts = (HostAndPort[])hosts.Clone();
                EnableAutoReconnect = enableAutoReconnect;
                Interlocked.Increment(ref m_ReconnectGeneration);  // a manual connect ends a reconnect round
                OpenConnection(SessionStateValue.Connecting);
            }
        }

        /// <summary>
        /// Tries each host in turn. On failure the state becomes Disconnected and the last error
        /// is thrown.
        /// </summary>
        private void OpenConnection(SessionStateValue connectingState)
        {
            if (IsConnected)
                return;

            m_bClosing = false;
            SetState(connectingState);
            Exception last = null;
            foreach (HostAndPort host in m_Hosts)
            {
                IConnection connection = CreateConnection(host);
                connection.OnConnected += OnConnectionConnected;
                connection.OnDisconnect += OnConnectionDisconnect;
                connection.OnReceive += OnConnectionReceive;
                connection.OnPongReceived += OnConnectionPong;
                ReplaceConnection(connection);
                m_HostInfo = host;
                m_State.HostInformation = host;
                try
                {
                    connection.Connect();
                    return;
                }
                catch (Exception e)
                {
                    LogChannel.Warning("Session " + Name + ": " + host + " did not connect: " + e.Message);
                    last = e;
                }
            }

            if (connectingState != SessionStateValue.Reconnecting)
                SetState(SessionStateValue.Disconnected);
            throw last;
        }

        /// <summary>
        /// The connection used for a host.
        /// </summary>
        protected virtual IConnection CreateConnection(HostAndPort host)
        {
            return new PokerNetConnection(host);
        }

        private void ReplaceConnection(IConnection connection)
        {
            IConnection old = Interlocked.Exchange(ref m_Connection, connection);
            if (old != null)
            {
                old.OnConnected -= OnConnectionConnected;
                old.OnDisconnect -= OnConnectionDisconnect;
                old.OnReceive -= OnConnectionReceive;
                old.OnPongReceived -= OnConnectionPong;
                old.Dispose();
            }
        }

        /// <summary>
        /// Closes the connection on purpose: no reconnection follows, the state becomes Disconnected.
        /// </summary>
        public void CloseConnection(string reason)
        {
            m_bClosing = true;
            Interlocked.Increment(ref m_ReconnectGeneration);
            IConnection connection = m_Connection;
            if (connection != null)
                connection.Close(reason);
            if (!IsDisposingOrDisposed)
                SetState(SessionStateValue.Disconnected);
        }

        /// <summary>
        /// Opens the connection again in the background, to the hosts of the last Connect.
        /// </summary>
        public void RestartConnection()
        {
            CheckNotDisposed();
            if (m_Hosts.Length == 0)
                throw new InvalidOperationException("The session never connected");
            if (!IsConnected)
                StartReconnecting();
        }

        /// <summary>
        /// The server moves the table to another host: later connections go there, and the
        /// current one is closed so that reconnecting (if enabled) opens the new one.
        /// </summary>
        public void SetNewSwitchedHost(string host, int port)
        {
            m_Hosts = new HostAndPort[] { new HostAndPort(host, port) };
            IConnection connection = m_Connection;
            if (connection != null)
                connection.Close("switching to " + host + ":" + port);
        }

        private void StartReconnecting()
        {
            int generation = Interlocked.Increment(ref m_ReconnectGeneration);
            SetState(SessionStateValue.Reconnecting);
            new Thread(() => Reconnect(generation)) { IsBackground = true, Name = "Reconnect " + Name }.Start();
        }

        private void Reconnect(int generation)
        {
            for (int attempt = 1; attempt <= MAX_RECONNECT_ATTEMPTS; attempt++)
            {
                Thread.Sleep(TimeSpan.FromMilliseconds(500 * attempt));
                lock (m_ConnectLock)
                {
                    if (generation != m_ReconnectGeneration || IsDisposingOrDisposed || IsConnected)
                        return;
                    try
                    {
                        OpenConnection(SessionStateValue.Reconnecting);
                        return;
                    }
                    catch (Exception e)
                    {
                        LogChannel.Info("Session " + Name + ": reconnect " + attempt + " failed: " + e.Message);
                    }
                }
            }
            if (generation == m_ReconnectGeneration && !IsDisposingOrDisposed)
                SetState(SessionStateValue.ReconnectingPaused);
        }

        #endregion

        #region Connection events

        private void OnConnectionConnected(IConnection connection)
        {
            if (connection != m_Connection)
                return;
            SetState(SessionStateValue.Connected);
            var handler = OnConnected;
            if (handler != null)
                handler(this, this);
        }

        private void OnConnectionDisconnect(IConnection connection, string reason)
        {
            if (connection != m_Connection)
                return;
            LogChannel.Info("Session " + Name + " disconnected from " + connection.Host + ": " + reason);
            var handler = OnDisconnect;
            if (handler != null)
                handler(this, this);

            if (IsDisposingOrDisposed)
                return;
            if (!m_bClosing && EnableAutoReconnect)
                StartReconnecting();
            else
                SetState(SessionStateValue.Disconnected);
        }

        private void OnConnectionReceive(IConnection connection, IEnumerable<IMsgReadable> msgs)
        {
            if (connection != m_Connection)
                return;
            var handler = OnReceive;
            if (handler != null)
                handler(this, msgs);
        }

        private void OnConnectionPong(IConnection connection)
        {
            lock (m_PingWatch)
            {
                if (m_PingWatch.IsRunning)
                {
                    m_State.Ping = (int)m_PingWatch.ElapsedMilliseconds;
                    m_PingWatch.Reset();
                }
            }
        }

        #endregion

        #region Sending

        /// <summary>
        /// A message for this session's server, carrying the session id once the session has one.
        /// </summary>
        public IMsgWriteable CreateMsg(PokerMsg id)
        {
            IConnection connection = m_Connection;
            return connection != null ? connection.CreateMsg(id, m_ID) : new WriteOnlyNetMsg(null, id) { SessionID = m_ID.ToString() };
        }

        /// <summary>
        /// Sends the message and raises OnSend.
        /// </summary>
        /// <exception cref="SessionException">Not connected.</exception>
        public void Send(IMsgWriteable msg)
        {
            SendOutOfBand(msg);
            var handler = OnSend;
            if (handler != null)
                handler(this, msg);
        }

        /// <summary>
        /// Sends a message of text parameters.
        /// </summary>
        public void Send(PokerMsg id, params string[] parameters)
        {
            IMsgWriteable msg = CreateMsg(id);
            msg.AddParams(parameters);
            Send(msg);
        }

        /// <summary>
        /// Sends the message straight away without raising OnSend, so no listener accounts for it.
        /// </summary>
        /// <exception cref="SessionException">Not connected.</exception>
        public void SendOutOfBand(IMsgWriteable msg)
        {
            IConnection connection = m_Connection;
            if (connection == null || !connection.IsConnected)
                throw new SessionException("Session " + Name + " is not connected");
            try
            {
                connection.Send(msg);
            }
            catch (InvalidOperationException e)
            {
                throw new SessionException(e.Message);
            }
        }

        /// <summary>
        /// Pings the server; the answer updates State.Ping (milliseconds).
        /// </summary>
        /// <exception cref="SessionException">Not connected.</exception>
        public void Ping()
        {
            IConnection connection = m_Connection;
            if (connection == null || !connection.IsConnected)
                throw new SessionException("Session " + Name + " is not connected");
            lock (m_PingWatch)
            {
                m_PingWatch.Restart();
            }
            connection.SendPing();
        }

        #endregion

        /// <summary>
        /// Sets the state (owners pause or interrupt a session this way) and raises OnStateChanged.
        /// </summary>
        public void SetState(SessionStateValue state)
        {
            if (m_State.State == state)
                return;
            m_State.State = state;
            var handler = OnStateChanged;
            if (handler != null)
                handler(this, this);
        }

        /// <summary>
        /// Called every few seconds by the SessionManager for a connected session: grades the link
        /// quality, sends a keep-alive when nothing went out for KeepAliveInterval, pings after
        /// PingInterval of silence, and drops the connection after DeadConnectionTimeout of silence.
        /// </summary>
        public void UpdateKeepAliveState()
        {
            IConnection connection = m_Connection;
            if (connection == null || !connection.IsConnected)
                return;

            DateTime now = DateTime.UtcNow;
            TimeSpan sendIdle = now - connection.LastSendTime;
            TimeSpan receiveIdle = now - connection.LastReceiveTime;
            m_State.UpdateQuality(sendIdle, receiveIdle);

            try
            {
                if (receiveIdle >= DeadConnectionTimeout)
                {
                    connection.Close("no answer for " + (int)receiveIdle.TotalSeconds + " s");
                }
                else if (receiveIdle >= PingInterval && !m_PingWatch.IsRunning)
                {
                    Ping();
                }
                else if (sendIdle >= KeepAliveInterval)
                {
                    PokerNetConnection net = connection as PokerNetConnection;
                    if (net != null)
                        net.SendKeepAlive();
                    else
                        connection.SendPing();
                }
            }
            catch (Exception e)
            {
                LogChannel.Warning("Keep-alive of session " + Name + " failed: " + e.Message);
            }
        }

        private LogChannel LogChannel
        {
            get { return m_Manager != null ? m_Manager.LogChannel : Log.DefaultChannel; }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                m_bClosing = true;
                Interlocked.Increment(ref m_ReconnectGeneration);
                ReplaceConnection(null);
            }
            base.Dispose(disposing);
        }

        public override string ToString()
        {
            return string.Format("{0} [{1}] {2} {3}", Name, m_ID, m_HostInfo, m_State);
        }
    }
}
