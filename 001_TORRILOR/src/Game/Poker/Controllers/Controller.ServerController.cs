/*
 * Keeps one poker table zone connected to its game server and drives that connection over time.
 * RefreshSession takes the Session that SessionManager ties to the zone header and hooks its
 * events. DoStart then calls CheckGameConnection, which decides from the tournament state and
 * timing whether to connect now. It then joins and connects on background tasks, or re-arms a
 * shared timer that calls it again later. When the server reports a table that differs from the
 * zone, FixupZone moves the session to that table's zone. The Send_ overrides turn player actions
 * into PokerMsg messages on m_GameSession, which all code here shares and assumes is set.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Globalization;
using System.Threading;


using TORRILOR.Util;
using TORRILOR.Net;
using TORRILOR.Service;
using TORRILOR.Threading;
using TORRILOR.Lobby;
using TORRILOR.Model;
using TORRILOR.Model.ORM;
using TORRILOR.Skinning;
using TORRILOR.Game.Poker.Headers;
using TORRILOR.Game.Poker.Zones;
using TORRILOR.View;

namespace TORRILOR.Game.Poker.Controllers
{
    /// <summary>
    /// Game connection to server
    /// </summary>
    internal class ServerController : PokerGameController
    {
        #region Constants

        public const string CONTROLLER_NAME = "PokerServerController";

        //this is the delay to attempting connections to the table from the time registration opened 
        private const int TOURNY_REG_CONNECT_FIXED = 20;
        /// <summary>
        /// Width of the random part of the tournament connect window, in minutes; it is used when
        /// the skin value is zero or does not parse.
        /// </summary>
        private const int TOURNY_REG_CONNECT_RANDOM = 10;

        /// <summary>
        /// One counter is shared by join failures and connect failures. A join gives up on the
        /// sixth failure, because it tests with greater-than. A connect gives up once the count
        /// reaches five, because it tests with less-than.
        /// </summary>
        private const int MAX_CONNECTION_RETRIES = 5;

        #endregion

        #region Attributes

        /// <summary>
        /// The session currently bound to this zone. RefreshSession replaces it, FixupZone moves it
        /// to another owner, and Dispose clears it. Event handlers ignore any session that is not
        /// this instance.
        /// </summary>
        private Session m_GameSession;
        /// <summary>
        /// Written by CheckGameConnection and read through ShouldConnect once a join completes, so
        /// a join that finishes after the window closed does not go on to connect.
        /// </summary>
        private bool m_bShouldConnect; //this flag is meant to stop a connection 
        /// <summary>
        /// Handle for the periodic connection check registered in the shared timer group. While it
        /// is non-null, SetupGameConnectionTimer adds nothing more. CheckGameConnection disposes it
        /// once a join or connect has been started.
        /// </summary>
        private IDisposable m_ConnectTimer;
        /// <summary>
        /// Computed once per controller, so each table keeps its own random offset for its whole
        /// lifetime.
        /// </summary>
        private readonly TimeSpan m_TournyRegConnectDelay;
        private bool m_bFirstInvalidSession = true;
        /// <summary>
        /// One-shot timer that Dispose uses to close a connected session about 100 ms after the
        /// disconnect message has been sent.
        /// </summary>
        private Timer m_ConnectionCloseTimer;
        /// <summary>
        /// Reset to zero by DoStart and raised by each failed join or connect. It decides between
        /// retrying on the timer and calling SetToReconnectingPaused.
        /// </summary>
        private int m_ConnectionCount;
        private LogChannel m_LobbyLog;
        /// <summary>
        /// True while FixupZone is running, so a nested call returns the current Zone and does not
        /// move the session a second time.
        /// </summary>
        private volatile bool bFixupZoneReentrantFlag;
        
        #endregion

        #region Construction

        /// <summary>
        /// Connecting is allowed by default until CheckGameConnection evaluates the tournament
        /// timing.
        /// </summary>
        public ServerController()
        {
            m_bShouldConnect = true;

            m_TournyRegConnectDelay = GetTournyRegistrationConnectTimeSpan();
        }

        /// <summary>
        /// Result is the fixed minutes plus a random number of seconds. With the defaults of 20 and
        /// 10 it is 20 minutes plus RandomUtil.Next(600) seconds.
        /// </summary>
        private TimeSpan GetTournyRegistrationConnectTimeSpan()
        {
            int tournyRegConnectFixedInMinutes = 0;
            // A value that fails to parse leaves 0 and so falls back to the constant. A negative
            // skin value is not zero and is used as it is.
            int.TryParse(Skin.Current.TournyRegConnectFixed, out tournyRegConnectFixedInMinutes);
            if (tournyRegConnectFixedInMinutes == 0)
            {
                tournyRegConnectFixedInMinutes = TOURNY_REG_CONNECT_FIXED;
            }
            
            int tournyRegConnectRandomInMinutes = 0;
            int.TryParse(Skin.Current.TournyRegConnectRandom, out tournyRegConnectRandomInMinutes);
            if (tournyRegConnectRandomInMinutes == 0)
            {
                tournyRegConnectRandomInMinutes = TOURNY_REG_CONNECT_RANDOM;
            }

            // The random part is passed in seconds, so the offset has one-second granularity
            // instead of whole minutes.
            return TimeSpan.FromMinutes(tournyRegConnectFixedInMinutes)
                + TimeSpan.FromSeconds(RandomUtil.Next(tournyRegConnectRandomInMinutes * 60));
        }

       
        #endregion

        #region Properties

        /// <summary>
        /// Tournament versus ring game is decided only by the runtime type of the game header, so
        /// Game must already be set.
        /// </summary>
        private bool IsTournament
        {
            get
            {
                DebugUtil.AssertNotNull(Game);
                return Game.Header is TournamentHeader;
            }
        }

        private bool ShouldConnect
        {
            get { return m_bShouldConnect; }
        }

        public LogChannel LogChannel
        {
            get { return m_LobbyLog; }
        }

        /// <summary>
        /// Looked up through ServiceLocator on every access rather than cached.
        /// </summary>
        public GameLobby GameLobby
        {
            get { return ServiceLocator.Get<GameLobby>(); }
        }

        /// <summary>
        /// The zone passed here must already carry its header, because the log channel name and the
        /// session lookup both use it.
        /// </summary>
        public override void Initialize(Zone area)
        {
            base.Initialize(area);

            m_LobbyLog = Log.FindOrCreate("ServerController - " + area.Header.Title);
                
            // Binds m_GameSession before the state handler below is attached. Without this call
            // the subscription on the next line would hit a null session.
            RefreshSession();  
          
            // OnStateChanged is attached only here, to the session current at this point.
            // RefreshSession adds and removes only the other five handlers.
            m_GameSession.OnStateChanged += m_GameSession_OnStateChanged;

            GameLobby.RegisteredForGame += GameLobby_RegisteredForGame;
        }

        /// <summary>
        /// Runs when the lobby reports a registration. It acts only for a
        /// TournamentRegistrationEventArgs whose tournament ID matches this controller's tournament
        /// and only when re-entry is allowed.
        /// </summary>
        private void GameLobby_RegisteredForGame(object sender, EventArgs e)
        {
            TournamentRegistrationEventArgs args = e as TournamentRegistrationEventArgs;
            if (args != null)
            {
                if (IsTournament)
                {
                    TournamentHeader tournamentHeader = Game.Header as TournamentHeader;
                    if (args.TournamentHeader.TournamentID == tournamentHeader.TournamentID)
                    {
                        if (tournamentHeader.IsReEntryAllowed)
                        {
                            // Clears the eliminated flag on the header carried by the event, so
                            // the re-entering player is no longer treated as out.
                            args.TournamentHeader.IsUserEliminated = false;
                            LogChannel.Info("ServerController::GameLobby_RegisteredForGame --> IsUserEliminated:false) ");
                            GameManager gameMgr = ServiceLocator.Get<GameManager>();
                            List<IGameView> views = gameMgr.ViewsMarkedForDeletion;
                            // The window cleanup is queued only when some views are marked for
                            // deletion. With an empty list, ClearClosed and RefreshConnectedGames
                            // are not called either.
                            if (views != null && views.Count > 0)
                            {
                                // Queued as an asynchronous UIAction, so the views close on the UI
                                // side after this handler has returned.
                                EventHelper.RaiseAsync(new UIAction(delegate
                                {
                                    try
                                    {
                                        // Each view has its own try block, so one view that fails
                                        // to close does not stop the rest of the list.
                                        for (int n = 0; n < views.Count; n++)
                                        {
                                            try
                                            {
                                                IGameView gameView = views[n];
                                                gameMgr.RemoveViewMarkedForDeletion(gameView);
                                                gameView.CloseGameView();
                                            }
                                            catch (Exception ex)
                                            {
                                                Log.Error(ex, "Could not close the view when it was marked for deletion previously.");
                                            }
                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                        Log.Error(ex, "Could not close the view when it was marked for deletion previously.");
                                    }
                                    // Runs after the loop, whatever happened to the individual
                                    // views, so the closed-window record and the lobby's connected
                                    // games get refreshed for this tournament.
                                    ServiceLocator.Get<IWindowManager>().ClearClosed(tournamentHeader);
                                    GameLobby.RefreshConnectedGames(tournamentHeader);
                                }));
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Acts only for a game-server session while the lobby is connected and logged in. It asks
        /// the lobby to reconnect a paused tournament table once the tournament is live or its
        /// start is close.
        /// </summary>
        void m_GameSession_OnStateChanged(object sender, Session source)
        {
            if ((m_GameSession != null) && m_GameSession.IsGameServerConnection)
            {
                GameLobby lobby = ServiceLocator.Get<GameLobby>();
                if ((lobby.IsConnected) && (lobby.IsLoggedIn))
                {
                    //if session on reconnectingpaused state. triger lobby to call the RefreshConnectedGames 
                    //to reconnect and reregister the game
                    if ((m_GameSession.State.State == SessionStateValue.ReconnectingPaused) && IsTournament)
                    {
                        // The condition needs the tournament to be neither cancelled, complete nor
                        // Running. It also needs the tournament to be a Sit and Go, Seating or
                        // Paused, or to have a real start date within the connect delay. Example:
                        // start 20:00 with a 25-minute delay passes from 19:35 game time. A start
                        // date within five years of DateTime.MinValue counts as unset and fails
                        // the time test.
                        TournamentHeader StatChangedTournament = Game.Header as TournamentHeader;
                        DebugUtil.AssertNotNull(StatChangedTournament);
                        //call the RefreshConnectedGames on the steps below:--
                        // 1. Normally while waiting for the tourney to start the model state is either in Registering or Seating state. but in some instances the tourney never start and remain in this state for a long time. this is happening in some DB instances where the tourney is running from a different db/instance.
                        // 2. Also, the server should never send us rc=6 until we are within take-off window.
                        bool StartConnectionTask =  
                                (   !StatChangedTournament.IsCancelledOrComplete && 
                                    !(StatChangedTournament.State == TournamentState.Running)
                                   ) 
                        // Sit and Go tournaments are considered running when users connect and start they don't have a scheduled start time
                        && ((StatChangedTournament.IsSitnGo || StatChangedTournament.State == TournamentState.Seating || StatChangedTournament.State == TournamentState.Paused) 
                            || ((StatChangedTournament.StartDate > DateTime.MinValue.AddYears(5)) 
                                && lobby.GameClock.GameTime >= (StatChangedTournament.StartDate - m_TournyRegConnectDelay)));
                        if (StartConnectionTask)
                        {
                            Log.Info("Game Session on ReconnectingPaused forced calling the lobby for RefreshConnectedGames", null);
                            lobby.RefreshConnectedGames(); // to take care of issues related to not receiving the is valid message in a timely manner.
                        }
                    }
                }
            }      
        }

        /// <summary>
        /// Detaches every session handler first, so the session cannot call back into a disposed
        /// controller.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (m_GameSession != null)
            {
                m_GameSession.OwnerChanged -= OnSessionOwnerChanged;
                m_GameSession.OnReceive -= OnReceive;
                m_GameSession.OnConnected -= OnConnected;
                m_GameSession.OnDisconnect -= OnDisconnect;
                m_GameSession.OnSend -= OnSend;
                m_GameSession.OnStateChanged -= m_GameSession_OnStateChanged;
                // A connected session gets a PlayerDisconnect message and has auto-reconnect
                // turned off. The 100 ms one-shot timer then closes and disposes it; the -1 period
                // stops the timer from repeating.
                if (m_GameSession.IsConnected)
                {
                    //make sure Disconnect always gets called and ConnectionClosed
                    Send_Disconnect();

                    m_GameSession.EnableAutoReconnect = false;

                    //let the disconnect get processed and session timed out
                    m_ConnectionCloseTimer = new Timer(o =>
                    {
                        //close the session
                        m_GameSession.CloseConnection("Server controller disposed");
                        m_GameSession.Dispose(); //this helps to ensure that the shared timer group can clean up
                        m_GameSession = null;

                        //garbage collect the timer
                        m_ConnectionCloseTimer.Dispose();
                    }, null, 100, -1);
                }
                else
                {
                    // A session that is not connected is disposed right away.
                    m_GameSession.Dispose(); //this helps to ensure that the shared timer group can clean up
                    m_GameSession = null;
                }
            }
            // Removed after the session work and before the base class, balancing the subscription
            // made in Initialize.
            GameLobby.RegisteredForGame -= GameLobby_RegisteredForGame;
            base.Dispose(disposing);
        }

        /// <summary>
        /// Null when no session is bound, or when the session's Data is not a PokerSessionData.
        /// Callers that index into it assume a bound session.
        /// </summary>
        protected override PokerSessionData SessionData
        {
            get
            {
                CheckIsInitialized();
                if (m_GameSession == null) return null;
                return m_GameSession.Data as PokerSessionData;
            }
        }

        /// <summary>
        /// Returns SessionStateInfo.Empty rather than null when no session is bound.
        /// </summary>
        public override SessionStateInfo SessionState
        {
            get
            {
                if (m_GameSession != null)
                {
                    return m_GameSession.State;
                }
                return SessionStateInfo.Empty;
            }
        }

        #endregion

        #region DoControllerExecute
        /// <summary>
        /// Runs each time the window is activated, after Initialize. It restarts the retry budget
        /// and starts the connect decision.
        /// </summary>
        protected override void DoStart()
        {
            m_ConnectionCount = 0; //keep this as the controller is initialized again when the window is actually activated.
            base.DoStart();
            try
            {
                // A session left in ReconnectingPaused by SetToReconnectingPaused is moved back to
                // Disconnected by writing its state directly. This lets the checks below try
                // again.
                if ((m_GameSession != null) && (m_GameSession.State.State == SessionStateValue.ReconnectingPaused))
                {
                    m_GameSession.State.State = SessionStateValue.Disconnected; //resume
                }
                RefreshSession();
                DebugUtil.AssertNotNull(m_GameSession);
                // Either starts the join or connect now or schedules the shared timer to re-check
                // later.
                CheckGameConnection();
                return;
            }
            catch (Exception)
            {
                throw;
            }
        }
        #endregion

        #region FixupZone
        /// <summary>
        /// Moves this controller to the zone of the table the server actually put the session on.
        /// It returns the zone to keep using, or null when an error was logged.
        /// </summary>
        protected override Zone FixupZone()
        {
            GameLobby lobby = ServiceLocator.Get<GameLobby>();
            DebugUtil.AssertNotNull(lobby);

            SessionManager mgr = ServiceLocator.Get<SessionManager>();
            DebugUtil.AssertNotNull(mgr);

            ORMManager orm = ServiceLocator.Get<ORMManager>();
            DebugUtil.AssertNotNull(orm);

            GameManager gameMgr = ServiceLocator.Get<GameManager>();

            // Services are resolved before this test, so a reentrant call still performs those
            // lookups before it returns the current Zone.
            if (bFixupZoneReentrantFlag)
            {
                LogChannel.Info("Fixup zone exit. Reentrancy");
                return Zone;
            }

            bFixupZoneReentrantFlag = true;
            try
            {
                if (IsTournament)
                {
                    try
                    {
                        TournamentTableHeader newTable = null;
                        TournamentTableHeader oldTable = this.Zone.Header as TournamentTableHeader;
                        TournamentHeader header = Game.Header as TournamentHeader;
                        DebugUtil.AssertNotNull(header);
                        LogChannel.Info(String.Concat("FixupZone: Game.Header is a TournamentHeader (tourny):", header.Title));
                        // Views are gathered from the old zone before anything changes, so they
                        // can be reassigned to the new zone afterwards.
                        var views = gameMgr.FindAllViews(this.Zone);
                        LogChannel.Info(String.Concat("FixupZone: The number of created views is:", views.Count()));
                        if (oldTable != null)
                        {
                            // Table IDs are compared as text against the server-reported TableID.
                            // When they match, nothing moves and the base class handles the fixup.
                            if (StringUtil.MatchText(oldTable.TableID, SessionData.TableID.ToString()))
                            {
                                LogChannel.Info("FixupZone: No need to Fixup. Table id's match...");
                                return base.FixupZone();
                            }
                        }
                        else
                        {
                            LogChannel.Info("FixupZone: Zone.Header (oldTable) is null. Tournament is about to start");
                        }

                        // The tournament's table list is refreshed only while the lobby is
                        // connected. FindOrCreateTable below still runs either way.
                        if (lobby.IsConnected)
                        {
                            LogChannel.Info("FixupZone: Refreshing the zones...");
                            lobby.RefreshZone(header.DefaultZone, "Tables");
                        }

                        DebugUtil.Assert(SessionData.TableID > 0, "unexpected table id!");

                        // Returns an existing table header for the reported ID or creates one, so
                        // the new owner exists even before the lobby refresh has delivered it.
                        newTable = header.FindOrCreateTable(SessionData.TableID.ToString());

                        LogChannel.Info(String.Concat("FixupZone: Finding (or creating new table) for the tourney ", header.Title, " and new table id is:", newTable.TableID));

                        DebugUtil.AssertNotNull(newTable);

                        DebugUtil.Assert(newTable.TableID == SessionData.TableID.ToString(), "table id doesn't match");

                        // Kept only for the assert after RefreshSession, which checks that the
                        // zone ends up bound to a different session.
                        Session oldSession = m_GameSession;


                        // An owner that is not a table header means the session still belonged to
                        // the registration zone. In that case the active game record is updated to
                        // store the new TableID.
                        if (m_GameSession.Owner is TournamentTableHeader)
                        {
                            LogChannel.Info(String.Format("FixupZone: Will change Session Owner Old tourney:{0} table:{1} ", ((TournamentTableHeader)m_GameSession.Owner).Title, ((TournamentTableHeader)m_GameSession.Owner).TableID));
                        }
                        else
                        {
                            GameActiveRecord record = lobby.User.FindActiveGame(Zone.Game.Header);
                            record?.UpdateValues(new List<KeyValuePair<string, string>>()
                            {        
                                new KeyValuePair<string,string>("TableID",newTable.TableID)    
                            });
                            LogChannel.Info(String.Format("FixupZone: Will change Session Owner Registration zone to table:{0} ", newTable.TableID));
                        }

                        // Ownership moves to the new table before RefreshSession. Because
                        // RefreshSession looks up by the old Zone.Header, it is then expected to
                        // return a different session.
                        mgr.ChangeOwnership(m_GameSession, newTable);

                        RefreshSession();

                        DebugUtil.Assert(oldSession != m_GameSession, "session expected to have changed");
                        LogChannel.Info(String.Concat("FixupZone: Opening the new zoneOnly ", header.Title, " and new table id is: ", newTable.TableID));
                        // Opens the new zone without a view. The UI action below either moves the
                        // existing views onto it or, when there are none, opens the table through
                        // the lobby.
                        Zone newZone = gameMgr.OpenZoneOnly(newTable, NamedArgumentList.Empty);
                        DebugUtil.AssertNotNull(newZone);
                        DebugUtil.Assert(newZone != Zone, "Zone should have changed!");

                        EventHelper.Raise(new UIAction(delegate
                        {
                            if (views.Count > 0)
                            {
                                this.Zone.LogChannel.Info(String.Concat("Changing existing views to new zone! ", views.Count, " existing views"));
                                newZone.LogChannel.Info("Changing existing views to this zone!");
                                foreach (var view in views)
                                {
                                    DebugUtil.AssertNotNull(view);
                                    DebugUtil.AssertNotNull(newZone);
                                    gameMgr.AssignZone(view, newZone);
                                }
                            }
                            else
                            {
                                LogChannel.Info(String.Concat("Lobby.Open from FixupZone.Type is:", newTable.GetType()));
                                lobby.Open(newTable);
                            }
                        }
                        ));
                        // The old zone is closed only after its views have been reassigned and the
                        // new zone is returned to the caller.
                        Zone.Close(String.Concat("Closing zone type: (", Zone.GetType(), ")- session change from FixupZone"), true);
                        return newZone;
                    }
                    catch (Exception e)
                    {
                        // A failure in the tournament branch is logged here and returns null. The
                        // reentrancy flag is still cleared by the outer finally.
                        LogChannel.Error(e, "Error in FixupZone: " + e.Message + " stacktrace: " + e.StackTrace);
                        return null;
                    }

                }
                else
                {
                    DebugUtil.AssertNotNull(Game.Header as RingGameHeader);

                    // A TableID of -1 means the server has not named a table yet, so the base
                    // fixup is used.
                    if (SessionData.TableID == -1)
                    {
                        DebugUtil.Assert(false, "unexpected invalid table id");
                        return base.FixupZone();
                    }

                    // The ring game header is looked up by table ID. If it is missing, the base
                    // fixup is used instead of moving the session.
                    RingGameHeader header = lobby.Find(SessionData.TableID.ToString(), typeof(RingGameHeader), true) as RingGameHeader;
                    DebugUtil.AssertNotNull(header, String.Concat("couldn't find table id: ", SessionData.TableID));
                    if (header == null)
                    {
                        return base.FixupZone();
                    }

                    // The session changes owner and the current zone closes only when the table's
                    // default zone differs from the current one. The default zone is reopened in
                    // both cases.
                    if (!header.DefaultZone.Equals(Zone.Header))
                    {
                        mgr.ChangeOwnership(m_GameSession, header.DefaultZone);
                        RefreshSession();
                        //Close the zone and re-open it.
                        Zone.Close("Session change from fixupZone in RingGames");
                    }
                    Zone reopenedZone = gameMgr.OpenZoneOnly(header.DefaultZone, NamedArgumentList.Empty);
                    DebugUtil.AssertNotNull(reopenedZone);
                    return reopenedZone;
                }
            }
            catch (Exception ex)
            {
                LogChannel.Error(ex, "Error2  in FixupZone: " + ex.Message + " stacktrace: " + ex.StackTrace);
            }
            finally
            {
                bFixupZoneReentrantFlag = false;
            }
  
            // Reached only after the outer catch has logged an error; every successful path
            // returns earlier.
            return null;
        }

        #endregion FixupZone
        

        #region Logic
         
        /// <summary>
        /// Creates at most one registration while m_ConnectTimer is null. Repeated calls during a
        /// wait do not stack callbacks.
        /// </summary>
        private void SetupGameConnectionTimer()
        {
            if (m_ConnectTimer == null)
            {
                // The group is named "ServerConnectTimer" and its interval is 25 plus
                // RandomUtil.Next(25) seconds. OnCheckGameConnection is registered as the
                // callback.
                SharedTimerGroup group = SharedTimerGroup.FindOrCreate(
                    "ServerConnectTimer", TimeSpan.FromSeconds(25 + RandomUtil.Next(25)), true);
                m_ConnectTimer = group.Add(OnCheckGameConnection, null);
            }
        }

        /// <summary>
        /// Decides whether to connect now; if not, it waits on the shared timer. Otherwise it fixes
        /// an anonymous session against the user's active game record, then starts a join or a
        /// connect.
        /// </summary>
        private void CheckGameConnection()
        {
            GameLobby lobby = ServiceLocator.Get<GameLobby>();
            DebugUtil.AssertNotNull(lobby);
            DebugUtil.AssertNotNull(Game);

            //Should we connect during now during this time?
            if (IsTournament)
            {
                TournamentHeader tournamentHeader = Game.Header as TournamentHeader;
                DebugUtil.AssertNotNull(tournamentHeader);
                // Connecting is allowed for a tournament that is not cancelled or complete and is
                // a Sit and Go, Running, Seating or Paused. It is also allowed when the start date
                // is unset, or once game time reaches the start date minus the connect delay.
                // Example: a 21:00 start with a 22-minute delay allows connecting from 20:38.
                m_bShouldConnect = !tournamentHeader.IsCancelledOrComplete
                    && //Treat Multi tables whose start time is not initialized as a regular SNG
                     (tournamentHeader.IsSitnGo || tournamentHeader.State == TournamentState.Running || tournamentHeader.State == TournamentState.Seating || tournamentHeader.State == TournamentState.Paused
                        || tournamentHeader.StartDate <= DateTime.MinValue.AddYears(5)
                        || lobby.GameClock.GameTime >= tournamentHeader.StartDate - m_TournyRegConnectDelay);
            }
            else
            {
                // Ring games may always connect.
                m_bShouldConnect = true;
            }
 
            //See if we have to wait for connection
            if ((!lobby.IsConnected) || (!m_bShouldConnect))
            {
                // With the lobby offline or outside the tournament window, only the timer is
                // armed. m_ConnectTimer stays registered, so this method runs again.
                SetupGameConnectionTimer();
                return;
            }

            // Re-resolves the session in case its ownership changed since the last check.
            RefreshSession(); //another chance to repair the session cuz it migth be missing
            DebugUtil.AssertNotNull(m_GameSession);


            #region VerifySessionIsInGame
            //Double check our session
            if (m_GameSession.IsAnonymous && !lobby.IsAnonymous)
            {
                //Refresh our session - since it was an anonymous session...

                GameActiveRecord record = lobby.User.FindActiveGame(Zone.Game.Header);
                // This block runs when the table session is still anonymous but the lobby user is
                // logged in. It adopts the session ID stored in the user's active game record for
                // this game.
                if (record != null)
                {
                    if (record.SessionID.IsValid)
                    {
                        SessionManager sessMgr = ServiceLocator.Get<SessionManager>();
                        // Finding a different session that is also anonymous and registered under
                        // the record's ID means the binding is not settled yet. The method
                        // refreshes and waits for the next timer tick instead of joining.
                        Session newSession = sessMgr.Find(record.SessionID);
                        if ((newSession != null) && (!object.ReferenceEquals(newSession, m_GameSession))
                            && (newSession.IsAnonymous))
                        {
                            RefreshSession();
                            
                            SetupGameConnectionTimer();
                            return; //wait for the timer to fire, hopefully we'll get a good session next time.
                        }

                        // Missing values default to -1. The table check applies only when the
                        // record has a tournament ID and the game is a tournament.
                        int tourny = record.GetValue<int>("TournamentID", -1);
                        int table = record.GetValue<int>("TableID", -1);
                        if (tourny != -1 && Zone.Game.Header is TournamentHeader) //tournament isn't being set on activeGame
                        {
                            // The current zone's table ID as a number, or -1 when the zone header
                            // is not a tournament table or its ID does not convert.
                            int tableid = ConvertUtil.ToIntInvariant((Zone.Header as TournamentTableHeader)?.TableID, -1);
                            if (table != -1 && Zone.Header is TournamentTableHeader) // tableid is being correctly set there
                            {
                                // With both sides naming a table, the session ID is adopted only
                                // when the table IDs match.
                                if (tableid == table)
                                {
                                    sessMgr.UpdateSessionID(m_GameSession, record.SessionID);
                                }
                            }
                            else //reject -- session was disconnected from tournamenttableheader, update record with informatoin.
                            {
                                // When the record has no table or the zone is not a table, the
                                // record is first overwritten with the zone's table ID, which may
                                // be -1, and the session ID is then adopted.
                                record.UpdateValues(new[]
                                {
                                    new KeyValuePair<string, string>("TableID", tableid.ToString())
                                });
                                sessMgr.UpdateSessionID(m_GameSession, record.SessionID);
                            }
                        }
                        else
                            sessMgr.UpdateSessionID(m_GameSession, record.SessionID);
                    }
                }
     
                
            }
            #endregion
            // An anonymous session needs a lobby join first. A known session that is not connected
            // goes straight to the connect step.
            if (m_GameSession.IsAnonymous)
            {
                BeginJoinTable();
            }
            else if (!m_GameSession.IsConnected)
            {
                BeginConnectTable(null, null);
            }
            else
            {
                Zone.LogChannel.Info(String.Format("Already Connected to {0} on {1}!", Game.Header.Title, Game.Header.Host));
            }
            // Stops the periodic check once an attempt has started. Failure paths call
            // SetupGameConnectionTimer again to re-arm it.
            SafeDispose(ref m_ConnectTimer);
        }


        /// <summary>
        /// Binds m_GameSession to the session SessionManager returns for the zone header. It hooks
        /// that session's handlers and notifies the base class when the binding changed.
        /// </summary>
        protected void RefreshSession()
        {
            SessionManager mgr = ServiceLocator.Get<SessionManager>();
            DebugUtil.AssertNotNull(mgr);

            Session session = mgr.FindFirst(Zone.Header, true, true,"RefreshSession");
            DebugUtil.AssertNotNull(session);
            bool changed = false;
            // A different session replacing the current one has its handlers removed first, so the
            // old instance stops driving this controller.
            if ((m_GameSession != null) && (m_GameSession != session))
            {
                LogChannel.Info(String.Format("RefreshSession: Gamesession!=session. Unhooking"));
                m_GameSession.OwnerChanged -= OnSessionOwnerChanged;
                m_GameSession.OnReceive -= OnReceive;
                m_GameSession.OnConnected -= OnConnected;
                m_GameSession.OnDisconnect -= OnDisconnect;
                m_GameSession.OnSend -= OnSend;
                m_GameSession = null;
            }
            
            if (m_GameSession == null)
            {
                changed = true;
                m_GameSession = session;
                m_GameSession.Name = Zone.Header.Title;
                // Each handler is removed before it is added, so the same session is never hooked
                // twice.
                m_GameSession.OwnerChanged -= OnSessionOwnerChanged;
                m_GameSession.OwnerChanged += OnSessionOwnerChanged;
                m_GameSession.OnReceive -= OnReceive;
                m_GameSession.OnReceive += OnReceive;
                m_GameSession.OnConnected -= OnConnected;
                m_GameSession.OnConnected += OnConnected;
                m_GameSession.OnDisconnect -= OnDisconnect;
                m_GameSession.OnDisconnect += OnDisconnect;
                m_GameSession.OnSend -= OnSend;
                m_GameSession.OnSend += OnSend;
            }

            if (m_GameSession != null)
            {
                // Every path through this method expects the bound session to be owned by the
                // current zone header.
                DebugUtil.Assert(m_GameSession.Owner.Equals(Zone.Header), "Session Owner invalid, After RefreshSession");

                // Supplies session data on first use, so SessionData and the Send_ methods can
                // read hand and table fields.
                if (m_GameSession.Data == null)
                {
                    m_GameSession.Data = new PokerSessionData();
                }

                // A session that is already connected gets a state update command queued on the
                // zone, so the table picks up current state.
                if (m_GameSession.IsConnected)
                {
                    Zone.QueueGameCommand(new Poker_UpdateStateCmd()); 
                }
            }
            // SetSession is called only when a new instance was bound, and receives the session
            // returned by the lookup.
            if (changed)
            {
                SetSession(session);
            }
        }

       #endregion

        #region Utilities

        /// <summary>
        /// Joining needs the lobby connection. Without it, only the retry timer is armed.
        /// </summary>
        private void BeginJoinTable()
        {
            
            DebugUtil.AssertNotNull(Zone);
            DebugUtil.AssertNotNull(Zone.LogChannel);
            Zone.LogChannel.Info("Joining game.. " + Zone.Header.Title);
                        
            GameLobby lobby = ServiceLocator.Get<GameLobby>();

           

            //Re-login if we are still disconnected
            if (!lobby.IsConnected)
            {
                SetupGameConnectionTimer();
                return;
            }

            // The join runs as a background task, so the wait of up to 30 seconds in
            // DoJoinAndConnect does not block the caller.
            TaskManager tasks = ServiceLocator.Get<TaskManager>();
            DebugUtil.AssertNotNull(tasks);
            tasks.CreateTask(this, "Initial Game Connect", DoJoinAndConnect);

        }

        /// <summary>
        /// Runs on a task. It asks the lobby to join this zone's game, waits for the reply, and on
        /// success connects on the same task.
        /// </summary>
        private void DoJoinAndConnect(Task task, object state)
        {
            LobbyRequestHandle joinReq = BaseTORRILORService<GameLobby>.FromService.JoinGame(Zone.Header);
            // The wait is skipped when the completion handle is already closed. It is bounded to
            // 30 seconds, after which the request's flags are checked as they stand.
            if (joinReq.Completed.SafeWaitHandle.IsClosed == false)
            {
                SyncUtil.WaitOne(joinReq.Completed, TimeSpan.FromSeconds(30), false);
            }

            // A zone that closed or was disposed during the wait is left alone.
            if (this.Zone.IsDisposingOrDisposed || this.Zone.IsClosingOrClosed)
            {
                return;
            }
           
            // On success the connect runs inline on this task, and only when the ShouldConnect
            // flag still allows it.
            if ((joinReq.IsError == false) && (joinReq.IsCanceled == false))
            {
                if (ShouldConnect && m_GameSession != null && !m_GameSession.IsConnected)
                {
                    BeginConnectTable(task, state);
                }

               
            }
            else
            {
                ZoneHeader header = Zone.Header;
                // A failed join marks the zone with a fatal error that includes the lobby's error
                // details and code.
                Zone.SetFatalError(null, "Error, Failed to join game " + header.Title + " " + joinReq.LastErrorDetails + " " + joinReq.LastErrorCode);
                RefreshSession();
                // When the server says the player is already seated, the lobby's connected games
                // are refreshed and this zone closes instead of retrying.
                if (joinReq.LastErrorDetails.ContainsText("Already sitting at the table"))
                {
                    ServiceLocator.Get<GameLobby>().RefreshConnectedGames();
                    Zone.Close("join table failed from ServerController DoJoinAndConnect");
                }
                else
                {
                    // Other failures use up the retry budget. Counts 1 through 5 re-arm the timer,
                    // and the sixth failure pauses the session.
                    m_ConnectionCount++;
                    if (m_ConnectionCount > MAX_CONNECTION_RETRIES)
                    {
                        SetToReconnectingPaused();
                    }
                    else
                    {
                        SetupGameConnectionTimer();
                    }
                }
            }
            

        }

        /// <summary>
        /// Completion callback for a lobby join request. Unlike DoJoinAndConnect, a failure here
        /// retries at once through CheckGameConnection and does not change m_ConnectionCount.
        /// </summary>
        private void OnJoinComplete(LobbyRequestHandle req)
        {
            DebugUtil.AssertNotNull(req);
            DebugUtil.AssertNotNull(Zone);
            DebugUtil.AssertNotNull(Zone.Header);

            // If the zone is disposing or closing the zone controller.
            // Join complete should not run.
            if (this.Zone.IsDisposingOrDisposed || this.Zone.IsClosingOrClosed)
            {
                return;
            }

            if ((req.IsError == false) && (req.IsCanceled == false))
            {
                if (ShouldConnect && m_GameSession != null && !m_GameSession.IsConnected)
                {
                    BeginConnectTable(null, null);
                }
                else
                {
                    //we're done with joining
                }
            }
            else
            {
                ZoneHeader header = Zone.Header;
                Zone.SetFatalError(null, "Error, Failed to join game " + header.Title + " " + req.LastErrorDetails + " " + req.LastErrorCode);
                RefreshSession();
                if (req.LastErrorDetails.ContainsText("Already sitting at the table"))
                {
                    ServiceLocator.Get<GameLobby>().RefreshConnectedGames();
                    Zone.Close("join table failed from SeverController OnJoinComplete");
                }
                else
                {
                    // Retries straight away by re-running the connect decision.
                    CheckGameConnection(); //try again!
                }
            }
        }
       

        /// <summary>
        /// Passing a task runs the connect inline on that task, which is how a join and its connect
        /// share one task. A null task creates a new "Game Connect" task.
        /// </summary>
        private void BeginConnectTable(Task task, object state)
        {
            DebugUtil.AssertNotNull(Zone);
            DebugUtil.AssertNotNull(Zone.LogChannel);
            Zone.LogChannel.Info("connecting to game.. " + Zone.Header.Title);

            TaskManager mgr = ServiceLocator.Get<TaskManager>();
            DebugUtil.AssertNotNull(mgr);
            if (task == null)
            {
                mgr.CreateTask(this, "Game Connect", OnDoConnectTable);
            }
            else
            {
                OnDoConnectTable(task, state);
            }
        }

        /// <summary>
        /// Connects the session to the game header's host and port and waits up to 25 seconds. Any
        /// outcome other than connected is counted in the finally block.
        /// </summary>
        private void OnDoConnectTable(Task task, object state)
        {
            try
            {
                DebugUtil.AssertNotNull(m_GameSession);
                // The early returns still go through the finally block. With the lobby offline and
                // the session unconnected, this counts as a failure and re-arms the timer.
                if (!(ServiceLocator.Get<GameLobby>().IsConnected))
                {
                    return;
                }
                
                if (m_GameSession.IsConnected)
                {
                    return;
                } //already connected

                // The address comes from the game header, not the zone header.
                HostAndPort addr = new HostAndPort(Game.Header.Host, Game.Header.Port);

                Zone.LogChannel.Info("Joining table with session id: " + m_GameSession.ID);
                // A timeout is only logged here. The finally block then sees the session is not
                // connected and counts it as a failure.
                bool rc = SyncUtil.WaitOne(m_GameSession.Connect(addr, true), 25000);
                if (rc == false)
                {
                    Zone.LogChannel.Warning("Connect Timeout! - " + addr);
                }
            }
            catch (Exception ex)
            {
                // The fatal error is set only when the session is still unconnected, so an
                // exception raised after the connection was made does not fail the zone.
                if ((m_GameSession.IsConnected == false))
                {
                    //If we're connected and the exception came from 
                    //a disconnect event handler - we can safely ignore all this.
                    Zone.SetFatalError(ex, String.Format("Error connecting to game server: {0}:{1}", Game.Header.Host, Game.Header.Port));
                }

                // The exception is not rethrown, so the task ends normally and the finally block
                // decides between retrying and pausing.
                ExceptionUtil.Swallow(ex); //swallow after logging

            }
            finally
            {
                //Stop reregistering sitngos
                if ((m_GameSession == null) || (m_GameSession.IsConnected == false))
                {
                    // With the count reset in DoStart, failures 1 through 4 re-arm the timer and
                    // the fifth calls SetToReconnectingPaused.
                    m_ConnectionCount++;
                    if (m_ConnectionCount < MAX_CONNECTION_RETRIES)
                    {
                        SetupGameConnectionTimer();
                    }
                    else
                    {
                        SetToReconnectingPaused();

                    }
                }
            }
        }
        /// <summary>
        /// Picks the give-up state. A game with no active game record for the user becomes
        /// ConnectionInterrupted, and one with a record becomes ReconnectingPaused, which
        /// OnStateChanged and DoStart both react to.
        /// </summary>
        private void SetToReconnectingPaused()
        {
            if (ServiceLocator.Get<GameLobby>().User.FindActiveGame(this.Zone.Game.Header) == null)
            {
                m_GameSession.SetState(SessionStateValue.ConnectionInterrupted);
            }
            else
            {
                m_GameSession.SetState(SessionStateValue.ReconnectingPaused);
            }
        }

        /// <summary>
        /// Shared-timer callback. It skips the check once disposal has begun, because a tick can
        /// still arrive after the controller has started tearing down.
        /// </summary>
        private void OnCheckGameConnection(object state)
        {
            if (!IsDisposing && !IsDisposed)
                CheckGameConnection();
        }
        #endregion

        #region Events


        /// <summary>
        /// Only the bound session's owner change matters. RefreshSession then re-resolves which
        /// session belongs to this zone.
        /// </summary>
        void OnSessionOwnerChanged(object sender)
        {
            if (sender != m_GameSession)
                return;
            RefreshSession();
        }

        /// <summary>
        /// Does nothing beyond warning about a sender that is not the bound session.
        /// </summary>
        void OnSend(Session source, IMsgWriteable msg)
        {
            if (!object.ReferenceEquals(m_GameSession, source))
            {
                Zone.LogChannel.Warning("Received event from unexpected sessions instance");
                return;
            }
        }

        /// <summary>
        /// Messages from a session other than the bound one are dropped. The rest are handled one
        /// by one, in the order given.
        /// </summary>
        void OnReceive(Session source, IEnumerable<IMsgReadable> msglist)
        {
            if (!object.ReferenceEquals(m_GameSession, source))
            {
                Zone.LogChannel.Warning("Received event from unexpected sessions instance");
                return;
            }

            foreach (IMsgReadable imsg in msglist)
            {
                HandleIMsg(imsg);
            }
        }

        /// <summary>
        /// Only logs the disconnect. Reconnecting is driven by the session and by the connection
        /// checks, not by this handler.
        /// </summary>
        void OnDisconnect(object source, Session session)
        {

            if (!object.ReferenceEquals(m_GameSession, session))
            {
                Zone.LogChannel.Warning("Received event from unexpected sessions instance");
                return;
            }
            Zone.LogChannel.Info(String.Format("Disconnected - {0} on {1}", Zone.Header.Title, Game.Header.Host));


        }

        /// <summary>
        /// Only logs the connection for the bound session.
        /// </summary>
        void OnConnected(object sender, Session source)
        {
            if (!object.ReferenceEquals(m_GameSession, source))
            {
                Zone.LogChannel.Warning("Received event from unexpected sessions instance");
                return;
            }

            Zone.LogChannel.Info(String.Format("Connected - {0} on {1}", Zone.Header.Title, Game.Header.Host));
        }

        
        #endregion

        #region HandleIMsg
        /// <summary>
        /// Auto-reconnect is turned off before the connection closes, so the session stays closed
        /// after the server drops the table. The base handler then runs.
        /// </summary>
        protected override void Handle_TableDisconnect(IMsgReadable msg)
        {
            DebugUtil.AssertNotNull(msg);

            if (m_GameSession != null)
            {
                m_GameSession.EnableAutoReconnect = false;
                m_GameSession.CloseConnection("Table disconnected");
            }
            base.Handle_TableDisconnect(msg);
        }

        /// <summary>
        /// Parses the server's table error and decides whether to reset the connection. It clears a
        /// reserved seat when needed and always passes the message on to the base handler.
        /// </summary>
        protected override void Handle_TableError(IMsgReadable msg)
        {
            DebugUtil.AssertNotNull(msg);
            DebugUtil.Assert(msg.ParamCount > 0, "expected msg param count > 0");

            // The first parameter holds the error code. Values that do not parse become
            // TableErrorCode.Unknown, which leads to neither reset nor seat cleanup.
            TableErrorCode errorCode = msg[0].ToEnum(TableErrorCode.Unknown);

            bool bResetConnection = false;
            if (errorCode == TableErrorCode.GenericError)
            {
                // A generic error counts as a session problem only when its second parameter
                // contains the text "invalid sessionid".
                if (msg.ParamCount > 1 && msg[1].ToString().ContainsText("invalid sessionid"))
                {
                    bResetConnection = true;
                }

                // When the error arrives while this player holds a reserved seat, the seat numbers
                // are set to -1 and the pending buy-in is cleared. The server is then sent a
                // buy-in cancel and the table state.
                if (IsSeatReserved())
                {
                    this.SessionData.PlayerSeatNo = -1;
                    this.SessionData.TableState.MySeatNo = -1;

                    //clear buyin, these seem to continue to come up after you've buying out/seat taken
                    this.SessionData.ActiveBuyIn = null;
                    //send cancel buyin to server
                    this.Send_CancelBuyIn();

                    this.SendTableState();
                }
            }
            else if (errorCode == TableErrorCode.InvalidSession)
            {
                bResetConnection = true; //done below
            }

            // The reset clears the stored session ID. It closes a connected session with
            // auto-reconnect off, so the next connection check starts again from a join.
            if (bResetConnection)
            {
                //clear sessionid in case
                ServiceLocator.Get<SessionManager>().ClearSessionID(m_GameSession);
                //close connection  and let it re-open all the stuff.
                if (m_GameSession.IsConnected)
                {
                    m_GameSession.EnableAutoReconnect = false;
                    m_GameSession.CloseConnection("Table error"); //$hack for now
                }
            }
            
            
            // Runs for every error code, after any reset above.
            base.Handle_TableError(msg);

        }

        /// <summary>
        /// A negative seat number means no seat, so only a seat index of zero or more is checked
        /// for Reserved.
        /// </summary>
        bool IsSeatReserved()
        {
            if (this.PlayerSeatNo < 0)
                return false;
            if (this.PlayerStates[this.PlayerSeatNo].State == PokerSeatState.Reserved)
                return true;
            return false;
        }


        #endregion

        #region Writers

        /// <summary>
        /// Every PlayerConnect variant first sends the origin IP when one is configured. The second
        /// parameter marks the kind: "T" tournament, "R" ring game, "W" wait list.
        /// </summary>
        protected override void Send_TournamentPlayerConnect(int tournamentID)
        {
            DebugUtil.Assert(tournamentID > 0, "invalid tournament id");
            Send_OriginIP();

            DebugUtil.AssertNotNull(m_GameSession);

            IMsgWriteable msg = m_GameSession.CreateMsg(PokerMsg.PlayerConnect);
            // Parameters in order: tournament ID, "T", local IP string, machine ID.
            msg.AddParams(new string[] { tournamentID.ToString(), "T", NetUtil.GetLocalIPString(), SecurityUtil.GetMachineID() });
            m_GameSession.Send(msg);
        }

        /// <summary>
        /// Same layout as the tournament connect, with the table ID and the "R" marker.
        /// </summary>
        protected override void Send_RinggamePlayerConnect(int tableID)
        {
            DebugUtil.Assert(tableID > 0, "table id is invalid");

            Send_OriginIP(); //check if the server want's the Origin IP

            DebugUtil.AssertNotNull(m_GameSession);

            IMsgWriteable msg = m_GameSession.CreateMsg(PokerMsg.PlayerConnect);
            msg.AddParams(new string[] { tableID.ToString(), "R", NetUtil.GetLocalIPString(), SecurityUtil.GetMachineID() });
            m_GameSession.Send(msg);
        }

        protected override void Send_WaitListPlayerConnect(int tableID, int minPlayers, bool bWillJoinAny, bool bWillStartNew)
        {
            Send_OriginIP();

            DebugUtil.AssertNotNull(m_GameSession);

            IMsgWriteable msg = m_GameSession.CreateMsg(PokerMsg.PlayerConnect);
            // Adds minimum players and the two flags after the machine ID. The flags are sent as
            // bool.ToString text, "True" or "False".
            msg.AddParams(new string[]{tableID.ToString(), "W", NetUtil.GetLocalIPString(), SecurityUtil.GetMachineID(), 
                minPlayers.ToString(), bWillJoinAny.ToString(), bWillStartNew.ToString()});

            m_GameSession.Send(msg);
        }

        /// <summary>
        /// Sent only while the session exists and is connected; otherwise the call does nothing.
        /// </summary>
        protected override void Send_PlayerUpdateState()
        {
            //DSP: async call, so we don't have to use the write queue!
            if ((m_GameSession != null) && (m_GameSession.IsConnected))
            {
                m_GameSession.Send(PokerMsg.PlayerUpdateState);
            }
        }

        protected override void Send_RequestSeat(int seatNo)
        {
            DebugUtil.AssertNotNull(m_GameSession);
            GameLobby lobby = ServiceLocator.Get<GameLobby>();

            // The seat request carries the lobby's session ID as well as the seat number.
            m_GameSession.Send(PokerMsg.PlayerReqSeat, seatNo.ToString(), lobby.SessionID.ToString());

        }
        protected override void Send_PlayerChat(string chatMessage)
        {
            DebugUtil.AssertNotNull(m_GameSession);
            DebugUtil.AssertNotNullOrEmpty(chatMessage);

            m_GameSession.Send(PokerMsg.PlayerChat, chatMessage);
        }
        /// <summary>
        /// The invariant culture keeps the decimal point fixed: 12.5 is sent as "12.5" even on a
        /// machine whose locale writes "12,5". The buy-in type goes as its integer value.
        /// </summary>
        protected override void Send_BuyIn(decimal amount, BuyInType flag)
        {
            DebugUtil.AssertNotNull(m_GameSession);

            // Parameters are the amount, then the integer value of the BuyInType flag.
            m_GameSession.Send(PokerMsg.PlayerBuyIn,
                amount.ToString(CultureInfo.InvariantCulture), ((int)flag).ToString());
        }
        /// <summary>
        /// Reuses the buy-in message with "-1" as the amount to cancel.
        /// </summary>
        protected override void Send_CancelBuyIn()
        {
            DebugUtil.AssertNotNull(m_GameSession);
            m_GameSession.Send(PokerMsg.PlayerBuyIn, "-1");
        }

        /// <summary>
        /// Reuses the seat request message with "cancel" in place of a seat number.
        /// </summary>
        protected override void Send_CancelRequestSeat()
        {
            DebugUtil.AssertNotNull(m_GameSession);
            m_GameSession.Send(PokerMsg.PlayerReqSeat, "cancel");
        }

        /// <summary>
        /// Call, Check, All-in and Fold send the short hand ID, then the mouse position.
        /// </summary>
        protected override void Send_Call(MousePosition mousePosition)
        {
            DebugUtil.AssertNotNull(m_GameSession);
            DebugUtil.AssertNotNullOrEmpty(SessionData.CurHandIDShort);

            m_GameSession.Send(PokerMsg.PlayerCall, SessionData.CurHandIDShort, mousePosition.ToString());
        }
        protected override void Send_Check(MousePosition mousePosition)
        {
            DebugUtil.AssertNotNull(m_GameSession);
            DebugUtil.AssertNotNullOrEmpty(SessionData.CurHandIDShort);

            m_GameSession.Send(PokerMsg.PlayerCheck, SessionData.CurHandIDShort, mousePosition.ToString());
        }
        /// <summary>
        /// Bet and Raise put the invariant-culture amount first, then the short hand ID, then the
        /// mouse position.
        /// </summary>
        protected override void Send_Bet(decimal amount, MousePosition mousePosition)
        {
            DebugUtil.AssertNotNull(m_GameSession);
            DebugUtil.Assert(amount > 0, "Warning, invalid bet amount");
            DebugUtil.AssertNotNullOrEmpty(SessionData.CurHandIDShort);

            m_GameSession.Send(PokerMsg.PlayerBet, amount.ToString(CultureInfo.InvariantCulture),
                SessionData.CurHandIDShort,  mousePosition.ToString());
        }
        protected override void Send_Raise(decimal amount, MousePosition mousePosition)
        {
            DebugUtil.AssertNotNull(m_GameSession);
            DebugUtil.Assert(amount > 0, "Warning, invalid raise amount");
            DebugUtil.AssertNotNullOrEmpty(SessionData.CurHandIDShort);

            m_GameSession.Send(PokerMsg.PlayerRaise, amount.ToString(CultureInfo.InvariantCulture),
                SessionData.CurHandIDShort, mousePosition.ToString());
        }
        protected override void Send_AllIn(MousePosition mousePosition)
        {
            DebugUtil.AssertNotNull(m_GameSession);
            DebugUtil.AssertNotNullOrEmpty(SessionData.CurHandIDShort);

            m_GameSession.Send(PokerMsg.PlayerAllIn, SessionData.CurHandIDShort, mousePosition.ToString());
        }
        protected override void Send_Fold(MousePosition mousePosition)
        {
            DebugUtil.AssertNotNull(m_GameSession);
            DebugUtil.AssertNotNullOrEmpty(SessionData.CurHandIDShort);

            m_GameSession.Send(PokerMsg.PlayerFold, SessionData.CurHandIDShort, mousePosition.ToString());
        }
        protected override void Send_PlayerLeaveTable()
        {
            DebugUtil.AssertNotNull(m_GameSession);
            m_GameSession.Send(PokerMsg.PlayerLeaveTable);
        }
        protected override void Send_SitOut()
        {
            DebugUtil.AssertNotNull(m_GameSession);
            m_GameSession.Send(PokerMsg.PlayerSittingOut);
        }

        /// <summary>
        /// The flag is sent as "1" for sitting out next hand and "0" otherwise.
        /// </summary>
        protected override void Send_SitOutNextHand(bool sitout)
        {
            DebugUtil.AssertNotNull(m_GameSession);
            m_GameSession.Send(PokerMsg.PlayerSitOutNextHand, sitout ? "1" : "0");
        }

        protected override void Send_PlayerRebuyAddon(bool isAddon, int multiple, string goldCards)
        { //# rebuyaddon, multiple rebuy or addon and set new balance
            DebugUtil.AssertNotNull(m_GameSession);
            // The second parameter is "1" only when multiple is exactly 2, and multiple is also
            // sent last. Example: multiple 2 sends "1" and "2"; multiple 1 sends "0" and "1".
            m_GameSession.Send(PokerMsg.PlayerRebuyAddon, isAddon ? "1" : "0", multiple == 2 ? "1" : "0", goldCards, multiple.ToString());
        }

        protected override void Send_PlayerCancelRebuy()
        {
            DebugUtil.AssertNotNull(m_GameSession);
            m_GameSession.Send(PokerMsg.PlayerRebuyAddon, "cancel");
        }

        protected override void Send_SitIn()
        {
            DebugUtil.AssertNotNull(m_GameSession);

            m_GameSession.Send(PokerMsg.PlayerSittingIn);
        }
        /// <summary>
        /// Mucking and showing share one message: "0" mucks and "1" shows.
        /// </summary>
        protected override void Send_MuckCards()
        {
            DebugUtil.AssertNotNull(m_GameSession);
            m_GameSession.Send(PokerMsg.PlayerShowCards, "0");
        }
        protected override void Send_ShowCards()
        {
            DebugUtil.AssertNotNull(m_GameSession);
            m_GameSession.Send(PokerMsg.PlayerShowCards, "1");
        }
        protected override void Send_PlayerWaitBB()
        {
            DebugUtil.AssertNotNull(m_GameSession);
            m_GameSession.Send(PokerMsg.PlayerWaitBB);
        }

        /// <summary>
        /// Dispose uses this on a connected session before scheduling the connection close.
        /// </summary>
        protected override void Send_Disconnect()
        {
            DebugUtil.AssertNotNull(m_GameSession);
            m_GameSession.Send(PokerMsg.PlayerDisconnect);
        }

        protected override void Send_OriginIP()
        {
            // Sends nothing when UpdateInformation has no OriginIP. Otherwise the address goes out
            // in a ProxyConnected message ahead of the connect message.
            if (string.IsNullOrEmpty(TORRILORApplication.Current.UpdateInformation.OriginIP))
                return;
            
            DebugUtil.AssertNotNull(m_GameSession);
            IMsgWriteable msg = m_GameSession.CreateMsg(PokerMsg.ProxyConnected);
            msg.AddParam(TORRILORApplication.Current.UpdateInformation.OriginIP);
            
            m_GameSession.Send(msg);

        }
       
        #endregion
        #region Switch Host
        /// <summary>
        /// this handles closes the gamesession and sleeps for some seconds (delay) this is needed because we need to allow time for the command srv to handover
        /// </summary>
        /// <param name="host"></param>
        /// <param name="port"></param>
        /// <param name="delay">secs</param>
        protected override void ManageSwitchHost(string host, int port, int delay)
        {
            //gamesession.isconnected be true
            m_GameSession.SetNewSwitchedHost(host, port);
            // Blocks the calling thread for the delay converted from seconds to milliseconds; a
            // delay of 3 sleeps 3000 ms after the new host is set on the session.
            ThreadUtil.NormalSleep(delay * 1000);
        }
        #endregion

        #region ToString

        public override string ToString()
        {
            return base.ToString();
        }

        #endregion
    }
}
