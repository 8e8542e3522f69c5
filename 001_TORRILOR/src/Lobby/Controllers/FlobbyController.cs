using TORRILOR.Model;
using TORRILOR.Threading;
using TORRILOR.Util;
using TORRILOR.Net;
using TORRILOR.Service;

using System;
using System.Collections;
using System.Collections.Generic;
using System.Threading;
using TORRILOR.Util.Patterns;

namespace TORRILOR.Lobby.Controllers
{
    /// <summary>
    /// Owns the single lobby session: connects with retries, runs the post-connect handshake,
    /// tracks requests through the accountant and pings on a timer once ready.
    /// </summary>
    class FlobbyController : DisposableBase, IFlobbyController, ISessionOwner, IOwner<Session>, ILogChannelHost
    {
        #region Constants and statics

        static readonly string ASSEMBLY_VERSION = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString();

        const string LOCK_NAME = "Flobby Lock";
        const string LOG_NAME = "Flobby";
        const string TIMER_NAME = "Flobby Ping";

        /// <summary>
        /// Each wait for the handshake replies lasts this long; with up to four timeouts tolerated,
        /// a silent server is dropped after about 90 seconds.
        /// </summary>
        const int LOBBY_CONNECT_TIMEOUT_MS = 22500;
        const int LOBBY_TIMER_INTERVAL_SECS = 120; // Every 2 minutes

        public const string SESSION_NAME = "Flobby Session";

        const bool ENABLE_LOBBY_DELTAS = true;
        const bool ENABLE_LOBBY_REC_LOG = true;
        const bool ENABLE_LOBBY_REQUEST_LIMITS = true;

        #endregion

        #region Members

        SyncLock m_Lock;

        List<ILobbyConnectionListener> m_ConnectionListeners;
        RequestAccountant m_RequestAccountant;
        NullLobbyRequestHandle m_NullRequestHandle;

        SafeTimer m_PingTimer;
        LogChannel m_LobbyLog;

        Session m_LobbySession; // The Underlying connection to the lobby.
        SiteIdentification m_SiteIdent; // Site ID/Skin ID used to validate this lobby connection.

        bool m_bConnectedAndReady;

        LobbyConnectRequest m_CurConnectRequest;

        string m_PendingLoginUserID;
        string m_PendingLoginUserPassword;

        #endregion

        #region Constructors

        public FlobbyController()
        {
            m_Lock = new SyncLock(LOCK_NAME);
            m_ConnectionListeners = new List<ILobbyConnectionListener>();
            m_RequestAccountant = new RequestAccountant(this);
            m_NullRequestHandle = NullLobbyRequestHandle.Instance;

            m_SiteIdent = SiteIdentification.Empty;
            m_LobbyLog = TORRILOR.Util.Log.FindOrCreate(LOG_NAME);
        }
        #endregion

        #region Public Properties

        public LogChannel LogChannel
        {
            get { return m_LobbyLog; }
        }

        public bool IsLoggedIn
        {
            get
            {
                // Logged in requires a connected session that is no longer anonymous, so a dropped
                // connection reads as logged out even if a session ID is still stored.
                return IsConnected
                    && !m_LobbySession.IsAnonymous;
            }
        } // public bool IsLoggedIn

        #endregion

        #region Events

        public event EventHandler LoggedInChanged;
        public event EventHandler IsConnectedChanged;

        #endregion

        #region Public Methods - Connection Listenters

        // External register / deregister - for event style connection notifications.
        public void AddConnectionListener(ILobbyConnectionListener listener)
        {
            using (m_Lock.SafeEnter()) {
                m_ConnectionListeners.Add(listener);
            }
        }

        public void RemoveConnectionListener(ILobbyConnectionListener listener)
        {
            using (m_Lock.SafeEnter()) {
                m_ConnectionListeners.Remove(listener);
            }
        }
        #endregion

        #region IFlobby Implementation

        public bool IsConnected
        {
            get
            {
                // Being connected needs both the socket and a finished handshake; the flag alone
                // is set false on socket connect until the handshake succeeds.
                return m_bConnectedAndReady
                    && (m_LobbySession != null)
                    && m_LobbySession.IsConnected;
            }
            private set
            {
                m_bConnectedAndReady = value;
                // Listeners are raised asynchronously on every assignment, even when the value
                // does not change.
                EventHelper.RaiseAsync(IsConnectedChanged, this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// The returned handle completes only after the handshake in DoCompleteNewConnection
        /// succeeds, or errors when connecting gives up.
        /// </summary>
        public LobbyRequestHandle Connect(HostAndPort[] hostList, SiteIdentification ident)
        {
            using (m_Lock.SafeEnter()) {
                m_SiteIdent = ident;
                // A new call replaces the current connect request; the retry loop checks the
                // replacement's cancel flag, not the old one.
                m_CurConnectRequest = new LobbyConnectRequest(hostList, m_SiteIdent.SkinID, m_SiteIdent.SiteID);

                TaskManager taskManager = ServiceLocator.Get<TaskManager>();
                DebugUtil.AssertNotNull(taskManager);

                taskManager.CreateTask(this, "Flobby Connect", this.DoAsyncConnect, hostList);
                return m_CurConnectRequest;
            }
        }
        #endregion

        #region Implementation - Session Handling

        protected virtual TORRILOR.Net.Session CreateSession()
        {
            return ServiceLocator.Get<SessionManager>().FindFirst(this, true, "FlobbyController.CreateSession");
        }

        void DoAsyncConnect(TORRILOR.Threading.Task task, object state)
        {
            using (m_Lock.SafeEnter()) {

                HostAndPort[] hostAndPorts = (HostAndPort[])state;
                DebugUtil.AssertNotNull(hostAndPorts);

                LogChannel.Info("Flobby Connecting... list=" + hostAndPorts.PrintArray());

                // Create a new lobby connection object
                if (m_LobbySession == null) {
                    // The session and its handlers are created once and reused on later connects,
                    // so handlers are never attached twice.
                    m_LobbySession = this.CreateSession();
                    m_LobbySession.Name = SESSION_NAME;
                    m_LobbySession.OnConnected += OnNewConnection;
                    m_LobbySession.OnDisconnect += OnEndConnection;
                    m_LobbySession.OnReceive += OnReceive;
                    m_LobbySession.OnSend += OnSend;
                    m_LobbySession.OnStateChanged += OnSessionStateChanged;
                }

                int nConnectError = 0;
                // Starting position of the stepped random backoff between 300 and 2500 ms; the sleep
                // helper moves it towards the longest wait on each retry.
                float sleepScale = 0.75f;

                // Runs under the lock for the whole retry loop, so other locked callers wait while
                // connecting sleeps between tries.
                while ((!task.IsCanceled) && (!m_CurConnectRequest.IsCanceled)) {

                    try {
                        // Returning here does not complete the request; completion follows from
                        // the OnConnected handshake.
                        m_LobbySession.Connect(hostAndPorts, true);
                        return;
                    }
                    catch (System.Security.Authentication.AuthenticationException ex) {
                        LogChannel.Warning("Flobby Connect FAILED! " + ex.Message);

                        // This is the worst case. 
                        // No need to wait for backoff as this is intended to be a permenant failure
                        LobbyConnectRequest request = m_CurConnectRequest;
                        // The field is cleared before HandleError so the request's callback sees
                        // no current connect request.
                        m_CurConnectRequest = null;

                        request.IsSslCertificateValidationError = true;
                        request.HandleError(LobbyErrorCode.Exception, ex.Message);

                        ex.Swallow();
                        return;
                    }
                    catch (Exception ex) {
                        LogChannel.Warning("Flobby Connect FAILED! " + ex.Message);

                        nConnectError++;

                        // Failed nConnectError times - kill the request and get out of here.
                        if (nConnectError > 5) {
                            LobbyConnectRequest request = m_CurConnectRequest;
                            m_CurConnectRequest = null;

                            request.HandleError(LobbyErrorCode.Exception, ex.Message);

                            ex.Swallow();
                            return;
                        }
                    }

                    ThreadUtil.SteppedRandomSleep(300, 2500, ref sleepScale);
                } // Loop as long as we are retrying AND have not hit our maximum timeout.

                // This request is hanging waiting for completion. This is failure - lets let it go.
                // Callback never get made for this (hanging) request.
                m_CurConnectRequest = null;
            }
        }

        private void OnNewConnection(object sender, Session source)
        {
            // Events from a session other than the current one are ignored, such as one replaced
            // after Disconnect.
            if (this.m_LobbySession != source)
                return;

            // Send a presend message so that our IP is correct
            Send_OriginIP();

            LogChannel.Info("Flobby Socket connected...");
                        
            // The handshake has not run yet, so the controller stays not ready even though the
            // socket is up.
            IsConnected = false;

            // This function code MUST be concurrent so do this on asynchronously.
            ServiceLocator.Get<TORRILOR.Threading.TaskManager>().QueueWorkItem(
                new WaitCallback(DoCompleteNewConnection), null);
        }

        /// <summary>
        /// Sends the site/skin identification and a ping, waits for both, and only then marks the
        /// controller ready.
        /// </summary>
        private void DoCompleteNewConnection(object state)
        {
            // Issue requests
            const int total_sync_requests = 2;
            const int total_request_count = 2;

            WaitHandle[] syncRequestEvents = new WaitHandle[total_sync_requests];
            LobbyRequestHandle[] requests = new LobbyRequestHandle[total_request_count];
            LobbyRequestCallback requestCallback = this.OnHandleResponse;

            // Some requests won't fail the connection so just ignore the failure code
            bool[] ignoreRequestFailures = new bool[total_sync_requests];

            try {

                // Request 0: Inform flobby of our SiteID and SkinID
                string[] args_SetSiteSkinID = { m_SiteIdent.SiteID, m_SiteIdent.SkinID };
                requests[0] = SendRequest(LobbyRequestType.SetSiteSkinID, requestCallback, args_SetSiteSkinID);
                syncRequestEvents[0] = requests[0].Completed;
                ignoreRequestFailures[0] = false; // Soft failure is failure

                // Request 1: Get Ping and Serveritme from Lobby                
                requests[1] = Ping();
                syncRequestEvents[1] = requests[1].Completed;
                ignoreRequestFailures[1] = false; // Soft failure is failure

                int nRetryCount = 0;
                // The wait is retried up to three more times; the fourth timeout in a row closes
                // the connection.
                while (!SyncUtil.WaitAll(syncRequestEvents, LOBBY_CONNECT_TIMEOUT_MS, false)) {
                    nRetryCount++;
                    LogChannel.Warning("Timeout waiting for response from flobby..");

                    // If all else fails, break it off.
                    if (nRetryCount > 3) {
                        DebugUtil.AssertNotNull(m_LobbySession);
                        if (m_LobbySession != null)
                            m_LobbySession.CloseConnection("DoCompleteNewConnection: too many attempts");
                        if (m_CurConnectRequest != null)
                            m_CurConnectRequest.HandleError(LobbyErrorCode.Exception, "Timeout waiting for response from flobby");
                        return;
                    }
                } // while (!SyncUtil.WaitAll(syncRequestEvents, LOBBY_CONNECT_TIMEOUT_MS /* msec */, false))

                // At this point, all sync requests are complete.                                
                // Check that none of the requests ended in an error requiring dropping and restarting
                for (int i = 0; i < requests.Length; i++) {
                    if (requests[i].IsError && !ignoreRequestFailures[i]) {
                        // The stored session ID is cleared so a failed handshake does not reuse it
                        // on reconnect.
                        ServiceLocator.Get<SessionManager>().ClearSessionID(m_LobbySession);

                        DebugUtil.AssertNotNull(m_LobbySession);
                        if (m_LobbySession != null)
                            m_LobbySession.CloseConnection("DoCompleteNewConnection: error response");
                        if (m_CurConnectRequest != null)
                            m_CurConnectRequest.HandleError(LobbyErrorCode.Exception, "Flobby handshake request failed");
                        return;
                    }
                } // for(int i=0; i<idx; i++)

                // Set before listeners are told and before a pending login resends, since Login
                // throws unless IsConnected.
                IsConnected = true;

                if (m_CurConnectRequest != null) m_CurConnectRequest.HandleCompletion();
                this.LogChannel.Info("Flobby Connected and Ready");

                // The traditional .NET way of notifications does not lend itself to code that is both concurrent and synchronous.                
                foreach (var listener in m_ConnectionListeners) {
                    // Make a local copy for the lambda
                    var capturedListener = listener;
                    // The lambda reads m_LobbySession when it runs, so it may see a later session
                    // or null if disconnected meanwhile.
                    EventHelper.RaiseAsync(new UIAction(
                        () => { capturedListener.OnConnect(true, m_LobbySession, m_LobbySession.HostInfo); }));
                }

                // Last thing to do - once we have established connection
                // so start the ping timer.
                // Why timer here? Because we have multiple connections that are not chained together
                // just a collection of singletons. This timer loop keeps the connections alive one keepalive
                // per session. Note that, in principle, this can be _replaced_ with a transaction based keepalive

                SafeDispose(ref m_PingTimer);
                // Any earlier timer is disposed first so reconnects never leave two ping loops
                // running.
                m_PingTimer = new GenericSafeTimer(TIMER_NAME, OnDoPingTick,
                    TimeSpan.FromSeconds(LOBBY_TIMER_INTERVAL_SECS));
                // A tick arriving while the previous one still runs is skipped instead of
                // overlapping.
                m_PingTimer.Behaviour = SafeTimer.ReentrantBehaviour.Ignore;
                m_PingTimer.EnableLogging = false;

                // Credentials kept from the last Login are replayed on each reconnect so the
                // session logs back in.
                if (!String.IsNullOrEmpty(m_PendingLoginUserID))
                    Login(m_PendingLoginUserID, m_PendingLoginUserPassword);
            }
            catch (Exception ex) {
                this.LogChannel.Error(ex, "Flobby Connection error");
                if (m_CurConnectRequest != null) {
                    m_CurConnectRequest.HandleError(LobbyErrorCode.Exception, ex.Message);
                }

                ex.Swallow();
            }
            finally {
                // Cleared on every path, so a handle is completed or errored at most once by the
                // handshake.
                m_CurConnectRequest = null;
            }
        } // void DoCompleteNewConnection(object state)

        #endregion

        #region Lobby Requests

        /// <summary>
        /// Send a request to the lobby and returns immediately.
        /// You can subscribe to notification about completed request via our provided WaitHandle
        /// </summary>        
        protected LobbyRequestHandle SendRequest(LobbyRequestType requestCode, LobbyRequestCallback callback, params string[] MsgParams)
        {
            LobbyRequest request;

            // Enforce a simple anti-spam filter here.
            if (!m_RequestAccountant.CheckLimits(requestCode, out request))
                return request == null ? m_NullRequestHandle : request;

            request = new LobbyRequest(String.Empty, requestCode);
            request.Callback = callback;

            // Prepare the next request
            IMsgWriteable msg = m_LobbySession.CreateMsg(PokerMsg.LobbyRequest);
            msg.AddParam(request.ReqID);
            msg.AddParam(requestCode.ToString());
            msg.AddParams(MsgParams);

            // The message is queued, not sent; it goes out when the accountant's pipeline sends
            // the next request.
            m_RequestAccountant.QueueRequest(request, msg, m_LobbySession);

            return request;

        } // public LobbyRequestHandle SendRequest(LobbyRequestType requestCode, params string[] MsgParams) 

        // General request callback.
        private void OnHandleResponse(LobbyRequest request)
        {
            DebugUtil.AssertNotNull(request);
            try {
                var reqType = request.ReqType;

                // Copying to local variable because of potential weird issues with class passed around like this.
                IMsgParameter[] origresp = null;
                if (request.HasResponse) {
                    // Only the last response block is used; earlier ones are ignored here.
                    origresp = request.Response[request.Response.Count - 1];
                }
                else {
                    // Weird no response condition -- arguable cause for concern.
                    origresp = new IMsgParameter[0];
                }

                var resp = origresp;
                // Errors and cancellations are left to the request's own handlers and the
                // completed event.
                if (request.IsError) {
                    return;
                }

                if (request.IsCanceled) {
                    // This would be a very odd state.
                    return;
                }


                // Cool, we are logged in now
                // Parse the session ID from the request                
                if (reqType == LobbyRequestType.LoginUser) {
                    // Need to store this guy for when we reconnect
                    ServiceLocator.Get<SessionManager>().UpdateSessionID(m_LobbySession, new SessionID(resp[0].ToString(String.Empty)));

                    // Inform those who care that we have gotten back login status.
                    EventHelper.RaiseAsync(LoggedInChanged, this, EventArgs.Empty);
                }
            }
            catch (Exception e) {
                LogChannel.Error(e);
                e.Swallow();
            }
        } // private void OnHandleResponse(LobbyRequestHandle request)

        private void OnDoPingTick(object state)
        {
            // Ticks are skipped while disconnected or closing so no ping is queued on a dead
            // session.
            if (m_LobbySession == null ||
                m_RequestAccountant == null ||
                !m_LobbySession.IsConnected ||
                m_LobbySession.IsClosing)
                return;

            // Time these out if necessary
            m_RequestAccountant.RemoveTimedOutRequests();

            this.Ping();
        }

        private void OnEndConnection(object sender, Session source)
        {
            if (this.m_LobbySession != source)
                return;

            LogChannel.Info("Flobby Connection End...");

            using (m_Lock.SafeEnter()) {
                // Pending requests are cancelled, which completes their handles, and global
                // subscriptions are dropped; other subscriptions stay for re-establishment.
                IsConnected = false;
                m_RequestAccountant.CancelPendingRequests();
                m_RequestAccountant.RemoveSubscriptions(sub => sub.IsGlobal);
            }
        } // private void OnEndConnection() 

        public void Send_OriginIP()
        {
            // Without an origin IP from update information, nothing is sent.
            if (String.IsNullOrEmpty(TORRILORApplication.Current.UpdateInformation.OriginIP))
                return;

            DebugUtil.AssertNotNull(m_LobbySession);

            IMsgWriteable msg = m_LobbySession.CreateMsg(PokerMsg.ProxyConnected);
            msg.AddParam(TORRILORApplication.Current.UpdateInformation.OriginIP);
            m_LobbySession.Send(msg);
        } // private void Send_OriginIP()

        #endregion

        #region Session Event Handling

        private void OnSessionStateChanged(object sender, Session source)
        {
            // The traditional .NET way of event notifications does not lend itself to code that is both concurrent and synchronous. 
            foreach (var iter_listener in m_ConnectionListeners)
                EventHelper.RaiseAsync(new UIAction(() => { iter_listener.OnSessionStateChanged(source, source.State); }));
        }

        #endregion

        #region Connection handling

        /// <summary>
        /// Terminates the connection forcefully and suddenly.
        /// 
        /// IFlobby API Implmentation
        /// </summary>
        public virtual void Disconnect()
        {
            if (m_LobbySession != null) {
                LogChannel.Info("Called Disconnect Flobby...");

                if (IsConnected) {
                    m_LobbySession.Send(m_LobbySession.CreateMsg(PokerMsg.LobbyDisconnect));
                }

                // After this m_LobbySession is null, so a later Connect builds a new session and
                // RestartConnection does nothing until then.
                m_LobbySession.Dispose();
                m_LobbySession = null;
            }
        } // public virtual void Disconnect()

        /// <summary>
        /// IFlobby API Implmentation
        /// </summary>        
        public void RestartConnection()
        {
            // Restarting a connection that is already up, or with no session, does nothing.
            if (m_LobbySession != null && !m_LobbySession.IsConnected) {
                m_LobbySession.RestartConnection();
            }
        }

        #endregion

        #region Message Sending

        private void OnSend(Session source, IMsgWriteable msg)
        {
            DebugUtil.AssertNotNull(source);
            DebugUtil.AssertNotNull(msg);
            DebugUtil.Assert(source == m_LobbySession, "sent msg from unexpected session");
        }
        #endregion

        #region Message Receiving

        protected virtual void OnReceive(Session source, IEnumerable<IMsgReadable> msglist)
        {
            DebugUtil.AssertNotNull(source);
            DebugUtil.AssertNotNull(msglist);
            DebugUtil.Assert(source == this.m_LobbySession, "Received msg from unexpected session");

            foreach (var msg in msglist) {
                try {
                    switch (msg.MsgID) {
                        case PokerMsg.LobbyResponseLast:
                            CheckMinimumParameterCount(msg, 1);
                            // The first parameter is always the request ID; any further parameters
                            // form the response payload.
                            string requestID = msg[0].ToString(String.Empty);

                            var request = m_RequestAccountant.FindPendingRequest(requestID);
                            if (request != null) {
                                m_RequestAccountant.UpdateRequestProgress(request);
                                // Removed from pending before completion so the callback sees the
                                // request as no longer pending.
                                m_RequestAccountant.RemovePendingRequest(request);

                                if (msg.ParamCount > 1)
                                    request.AddResponse(msg.CopyParams(1, msg.ParamCount - 1));

                                request.HandleCompletion();
                            }
                            break;

                        case PokerMsg.LobbyError:
                            // Catch Request Errors First
                            LogChannel.Warning(msg.ToString());

                            CheckMinimumParameterCount(msg, 2);
                            string reqIdErr = msg[0].ToString(String.Empty);
                            DebugUtil.AssertNotNullOrEmpty(reqIdErr);

                            LobbyErrorCode errorCode = LobbyErrorCode.Exception;

                            // The error-code name can come in the request-ID slot, so
                            // ErrInvalidSession is recognised there.
                            if (reqIdErr.MatchText("ErrInvalidSession")) {
                                errorCode = LobbyErrorCode.ErrInvalidSession;
                            }

                            var reqerr = m_RequestAccountant.FindPendingRequest(reqIdErr);
                            if (reqerr != null) {
                                // A matched error must carry an error code and details, so at
                                // least three parameters are needed.
                                CheckMinimumParameterCount(msg, 3);
                                m_RequestAccountant.UpdateRequestProgress(reqerr);

                                // An unparseable code falls back to Exception.
                                errorCode = msg[1].ToEnum(LobbyErrorCode.Exception);
                                reqerr.HandleError(errorCode, msg[2].ToString(String.Empty));
                                m_RequestAccountant.RemovePendingRequest(reqerr);
                            }

                            break;
                    } // switch (Msg.MsgID).
                }
                catch (Exception e) {
                    // One bad message is logged and skipped so the rest of the batch still gets
                    // processed.
                    TORRILOR.Util.Log.Error(e, "Flobby rec error: " + e.Message, null);
                    e.Swallow();
                }
            }

            // Continue workflow pipeline
            if (m_LobbySession.IsConnected && (!m_LobbySession.IsClosing)) {
                m_RequestAccountant.SendNextRequest(m_LobbySession);
            }
        } // private void OnReceive(IEnumerable<IMsgReadable> list)
        #endregion

        #region Message parameter handling

        private void CheckMinimumParameterCount(IMsgReadable msg, int count)
        {
            DebugUtil.AssertNotNull(msg);
            if (msg.ParamCount < count)
                throw new LobbyException(String.Format("Unexpected number of IMsg parameters {0}: expected {1} found {2}",
                    msg.MsgID, count, msg.ParamCount));
        }

        #endregion

        #region Public Lobby Requests

        public LobbyRequestHandle Ping()
        {
            return this.SendRequest(LobbyRequestType.GetServerTime, this.OnHandleResponse);
        }

        public virtual LobbyRequestHandle Login(string user, string pass)
        {
            VerifyLobbyIsReady();
            this.Send_OriginIP();
            // Only one login may be pending; a second call throws instead of queuing.
            VerifySinglePendingRequest(LobbyRequestType.LoginUser);

            // Stored so DoCompleteNewConnection can log in again after a reconnect.
            m_PendingLoginUserID = user;
            m_PendingLoginUserPassword = pass;

            return SendRequest(LobbyRequestType.LoginUser, this.OnHandleResponse,
                    user,
                    pass,
                    SecurityUtil.GetMachineID(),
                    NetUtil.GetLocalIPString(),
                    SecurityUtil.GetMachineSignature(),
                    "EN",
                    FlobbyController.ASSEMBLY_VERSION, 
                    SecurityUtil.VirtualMachineId);
        } // public void Login(string user, string pass) 

        #endregion

        #region Public Requests - Helpers/Validators
        private void VerifyLobbyIsReady()
        {
            if (!IsConnected)
                throw new LobbyConnectionException("Lobby is not connected");
        }

        private void VerifySinglePendingRequest(LobbyRequestType type)
        {
            if (m_RequestAccountant.IsPending(type))
                throw new LobbyException("Duplicate request type found - " + type.ToString());
        }
        #endregion

        #region ISessionOwner Implementation
        /// <summary>
        /// This object should never support multiples
        /// </summary>
        bool ISessionOwner.AllowMultiple
        {
            // Only one lobby session may belong to this controller.
            get { return false; }
        }

        IEnumerable<Session> IOwner<Session>.OwnershipList
        {
            get
            {
                return ServiceLocator.Get<SessionManager>().Find((ISessionOwner)this);
            }
        }
        #endregion
    }

    /// <summary>
    /// Handle for a connect call; the Unknown type keeps it apart from protocol request types.
    /// </summary>
    public class LobbyConnectRequest : LobbyRequest
    {
        HostAndPort[] m_HostList;
        string m_SkinID;
        string m_SiteID;

        public LobbyConnectRequest(HostAndPort[] hostList, string skinID, string siteID)
            : base("Connect", LobbyRequestType.Unknown)
        {
            m_HostList = hostList;
            m_SkinID = skinID;
            m_SiteID = siteID;
        }

        public HostAndPort[] HostList { get { return m_HostList; } }
        public string SkinID { get { return m_SkinID; } }
        public string SiteID { get { return m_SiteID; } }
    }
}
