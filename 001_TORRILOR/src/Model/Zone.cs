/*
 * Runs one zone of a game. Initialize binds the header, the owning game and a GameController, sets
 * up periodic update timers, and moves the zone state machine to Initialized. Start, ReStart,
 * Pause, Resume and DelayedStart change the controller and the zone state together. Each timer
 * tick works out the elapsed time, handles pending delayed starts and closes, updates the actors,
 * flushes queued commands, and then calls the virtual Update. Every operation holds m_UpdateLock,
 * but only if the current thread does not already hold it, so nested calls such as a tick calling
 * Start do not deadlock. Close flushes commands, may ask the views to close, and then disposes.
 */
#pragma warning disable 618

using System;
using System.Collections.Generic;
using System.Threading;

using TORRILOR.Util.Patterns;
using TORRILOR.Util;
using TORRILOR.Game;
using TORRILOR.Game.Audio;
using TORRILOR.Net;
using TORRILOR.Threading;
using SpinLock = System.Threading.SpinLock;
using TORRILOR.Service;
using TORRILOR.Localization;
using TORRILOR.Game.Common;
using TORRILOR.View;

namespace TORRILOR.Model
{
	public class Zone : InitializeBase
	{
        /// <summary>
        /// The default update period. Passing exactly this value selects the fast shared timer
        /// group in Initialize.
        /// </summary>
        public const int DEFAULT_ZONE_UPDATE_MILLISECS = 750;
        /// <summary>
        /// Raised on every zone state transition. GameBase listens here to remove closed zones.
        /// </summary>
        public event EventHandler OnZoneStateChanged
        {
            add { m_OnZoneStateChanged.Add( value ); }
            remove { m_OnZoneStateChanged.Remove( value ); }
        }

        public event EventHandler OnActionRequiredChanged
        {
            add { m_OnActionRequiredChanged.Add( value ); }
            remove { m_OnActionRequiredChanged.Remove( value ); }
        }

        public event GameEventHandler OnGameEvent;

        /// <summary>
        /// Both events keep their handlers in WeakEvent objects, and Dispose clears both.
        /// </summary>
        private readonly WeakEvent m_OnZoneStateChanged = new WeakEvent();
        private readonly WeakEvent m_OnActionRequiredChanged = new WeakEvent();

        private GameBase m_Game;
        private ZoneHeader m_ZoneHeader;    
        
        private GameController m_GController;

        private LogChannel m_LogChannel;

        /// <summary>
        /// Moves Invalid → Initialized, then through Starting, Running, Paused or WaitingToStart,
        /// and ends at Closing → Closed during Dispose.
        /// </summary>
        private StateMachine<ZoneState> m_ZoneSM = new StateMachine<ZoneState>( ZoneState.Invalid );

        private SafeTimerGroup m_Timers;

        private List<Actor> m_Actors;

        private bool m_bEnableSendQueuedCommands = false;

        /// <summary>
        /// Commands held until FlushQueuedCommands finds sending enabled and the session connected.
        /// </summary>
        private List<GameCommand> m_QueuedCommands = new List<GameCommand>();

        /// <summary>
        /// Owner tracking is turned on (true). IsHeldByCurrentThread needs it, and every method
        /// here relies on that property for its reentrant locking.
        /// </summary>
        private SpinLock m_UpdateLock = new SpinLock( true );
        private IDisposable m_UpdateTimer;

        /// <summary>
        /// A fast 55 ms poller that is used only while the controller connects. OnUpdateTimer
        /// disposes it once the controller is running and the session is connected.
        /// </summary>
        private SafeTimer m_ConnectUpdateTimer;

        private TimeSpan m_TimeDelta;
        private DateTime m_LastUpdate;
        private TimeSpan m_UpdateDelay = TimeSpan.FromMilliseconds( DEFAULT_ZONE_UPDATE_MILLISECS );

        /// <summary>
        /// Set by DelayedStart and advanced by InternalUpdate while the zone is in WaitingToStart.
        /// </summary>
        private TimeOut m_StartDelay = null;
        /// <summary>
        /// Set by Close(TimeSpan, string) for delays of 100 ms or more, together with
        /// m_CloseReason. Cleared when it expires.
        /// </summary>
        private TimeOut m_CloseDelay = null;
        private string m_CloseReason = string.Empty;

        private bool m_bUseSeperateLogChannel;
        private bool m_bNoGameView;
        private bool m_bUseUpdateLoop = false;

        private ZoneCloseMode m_CloseMode = ZoneCloseMode.PrimaryViewClose;

        /// <summary>
        /// Uses the default 750 ms delay, which picks the fast shared timer group.
        /// </summary>
        public Zone( bool useSeperateLogChannel, bool noGameView, bool useUpdateLoop )
            : this( useSeperateLogChannel, noGameView, useUpdateLoop, TimeSpan.FromMilliseconds( DEFAULT_ZONE_UPDATE_MILLISECS ) )
        {
        }

        public Zone( bool useSeperateLogChannel, bool noGameView, bool useUpdateLoop, TimeSpan updateDelay )
        {
            m_bUseSeperateLogChannel = useSeperateLogChannel;
            m_bNoGameView = noGameView;
            m_bUseUpdateLoop = useUpdateLoop;
            m_UpdateDelay = updateDelay;

            m_CloseReason = string.Empty;
            m_bEnableSendQueuedCommands = false;
            m_QueuedCommands = new List<GameCommand>();

            m_CloseMode = ZoneCloseMode.PrimaryViewClose;

            // Relays each state change to OnZoneStateChanged subscribers, so GameBase sees the
            // Closing and Closed transitions.
            m_ZoneSM.OnStateChange += OnZoneSM_OnStateChange;
        }

        public GameBase Game { get { return m_Game; } }

        public ZoneHeader Header { get { return m_ZoneHeader; } }
        public GameController GameController { get { DebugUtil.Assert( IsInitialized, "Initialization required" ); return m_GController; } }

        public SessionStateInfo SessionState
        {
            get
            {
                DebugUtil.Assert( IsInitialized, "Initialization required" );
                return GameController.SessionState;
            }
        }

        public ZoneState ZoneState { get { return m_ZoneSM.Current; } }

        public bool IsRunning { get { return m_ZoneSM.CheckState( ZoneState.Running ); } }

        public bool IsPaused { get { return m_ZoneSM.CheckState( ZoneState.Paused ); } }

        public bool IsClosed { get { return m_ZoneSM.CheckState( ZoneState.Closed ); } }
        public bool IsClosing { get { return m_ZoneSM.CheckState( ZoneState.Closing ); } }
        public bool IsClosingOrClosed { get { return m_ZoneSM.CheckState( ZoneState.Closing, ZoneState.Closed ); } }

        public LogChannel LogChannel
        {
            get
            {
                if( !IsInitialized )
                {
                    return Log.DefaultChannel;
                }
                // Once initialized, uses the zone's own channel if it has one, otherwise the
                // game's channel. Before that, it uses the default channel.
                return m_LogChannel ?? Game.LogChannel;
            }
        }

        public bool NoGameView { get { return m_bNoGameView; } }
        public bool UseUpdateLoop { get { return m_bUseUpdateLoop; } }

        public virtual string DefaultThemeName { get { return string.Empty; } }

        ///<summary>Time span between updates - 0 until first update.</summary>
        public TimeSpan TimeDelta { get { return m_TimeDelta; } }

        protected bool EnableSendQueuedCommands { get { return m_bEnableSendQueuedCommands; } set { m_bEnableSendQueuedCommands = value; } }

        public ZoneCloseMode CloseMode { get { return m_CloseMode; } set { m_CloseMode = value; } }

		/// <summary>
		/// All three arguments are required. A second call takes the lock, sees IsInitialized and
		/// returns without doing anything.
		/// </summary>
		public virtual void Initialize( ZoneHeader zoneHeader, GameBase game, GameController controller )
        {
            if( zoneHeader == null )
            {
                throw new ArgumentNullException( "zoneHeader" );
            }
            if( game == null )
            {
                throw new ArgumentNullException( "game" );
            }
            if( controller == null )
            {
                throw new ArgumentNullException( "controller" );
            }
            DebugUtil.Assert( !IsInitialized, "attempt to initialize more than once" );

            bool bHeld = false;

            if( !m_UpdateLock.IsHeldByCurrentThread )
            {
                m_UpdateLock.Enter( ref bHeld );
            }

            try
            {
                if( IsInitialized )
                {
                    return;
                }

                m_Game = game;
                m_ZoneHeader = zoneHeader;
                
                m_GController = controller;

                m_Actors = new List<Actor>();

                m_TimeDelta = TimeSpan.Zero;
                m_LastUpdate = DateTime.Now;

                //  NOTE: use the default delay (to use shared timer groups)
                if( m_bUseUpdateLoop )
                {
                    // Only the exact default selects the 750 ms group plus the 55 ms connect
                    // poller. Any other delay, such as 500 ms or 5000 ms, joins the 3000 ms group.
                    if( m_UpdateDelay.TotalMilliseconds == DEFAULT_ZONE_UPDATE_MILLISECS )
                    {
                        m_ConnectUpdateTimer = new GenericSafeTimer( "ZoneConnectUpdateTimer", OnUpdateTimer, TimeSpan.FromMilliseconds( 55 ) );
                        m_ConnectUpdateTimer.Behaviour = SafeTimer.ReentrantBehaviour.Ignore;
                        m_ConnectUpdateTimer.EnableLogging = false;
                        m_ConnectUpdateTimer.Enable = true;

                        SharedTimerGroup sharedGroup = SharedTimerGroup.FindOrCreate( "ZoneUpdateTimers", TimeSpan.FromMilliseconds( DEFAULT_ZONE_UPDATE_MILLISECS ), true );
                        m_UpdateTimer = sharedGroup.Add( OnUpdateTimer, null );
                    }
                    else
                    {
                        SharedTimerGroup slowSharedGroup = SharedTimerGroup.FindOrCreate( "LongerZoneUpdateTimers", TimeSpan.FromMilliseconds( 3000 ), true );
                        m_UpdateTimer = slowSharedGroup.Add( OnUpdateTimer, null );
                    }
                }

                // Chosen only after the header and game are set. The log channel is named from the
                // zone title when a separate channel is requested.
                m_LogChannel = m_bUseSeperateLogChannel ? Log.FindOrCreate( "ZoneLog-" + zoneHeader.Title ) : game.LogChannel;

                // Set before the controller is initialized, because SessionState and the
                // GameController getter assert IsInitialized.
                IsInitialized = true;

                m_GController.OnGameEvent += OnGControllerGameEvent;

                m_GController.Initialize( this );

                m_ZoneSM.MoveToState( ZoneState.Initialized );

                // One immediate tick runs. Since m_LastUpdate was just set, TimeDelta is near zero
                // on this first pass.
                OnUpdateTimer( null );
            }
            finally
            {
                if( bHeld )
                {
                    m_UpdateLock.Exit( true );
                }
            }
		}

        /// <summary>
        /// Timers are disposed first so no tick runs during teardown. The zone then enters Closing
        /// and runs OnClosing, hands the controller to the subclass hook before disposing it,
        /// enters Closed and runs OnClosed, and finally detaches the actors.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                bool bHeld = false;

                if( !m_UpdateLock.IsHeldByCurrentThread )
                {
                    m_UpdateLock.Enter( ref bHeld );
                }

                try
                {
                    if( m_UpdateTimer != null )
                    {
                        m_UpdateTimer.Dispose();
                    }

                    if( m_ConnectUpdateTimer != null )
                    {
                        m_ConnectUpdateTimer.Dispose();
                        m_ConnectUpdateTimer = null;
                    }

                    if( m_Timers != null )
                    {
                        m_Timers.Dispose();
                    }

                    m_ZoneSM.MoveToState( ZoneState.Closing );
                    OnClosing();

                    if( m_GController != null )
                    {
                        OnDisposeGameController( m_GController );
                        m_GController.Dispose();
                    }

                    m_ZoneSM.MoveToState( ZoneState.Closed );
                    OnClosed();

                    if( m_Actors != null )
                    {
                        foreach( Actor a in m_Actors )
                        {
                            a.ClearPropertyChangedDelegates();
                        }
                        m_Actors.Clear();
                    }
                }
                finally
                {
                    if( bHeld )
                    {
                        m_UpdateLock.Exit( true );
                    }
                }
            }

            //  NOTE: some class memebers are referenced through m_ZoneSM
            m_GController = null;
            // Event lists are cleared only after the Closed transition, so GameBase's handler has
            // already been notified.
            m_Timers = null;

            m_OnZoneStateChanged.Clear();
            m_OnActionRequiredChanged.Clear();
            OnGameEvent = null;

            base.Dispose( disposing );
        }

		/// <summary>
		/// Override point called just before the controller is disposed. The base version does
		/// nothing.
		/// </summary>
		protected virtual void OnDisposeGameController( GameController controller )
		{
			// Do Nothing
		}

        protected virtual void OnClosing()
        {
        }

        protected virtual void OnClosed()
        {
        }

        void OnZoneSM_OnStateChange( object sender, EventArgs e )
        {
            m_OnZoneStateChanged.Raise( this, EventArgs.Empty );
        }

        /// <summary>
        /// Controller game events are raised again to OnGameEvent through EventHelper.RaiseAsync,
        /// with the same sender and arguments.
        /// </summary>
        void OnGControllerGameEvent( object sender, GameEvent evt, object[] args )
        {
            EventHelper.RaiseAsync( OnGameEvent, sender, evt, args );
        }

        public virtual bool Start()
        {
            CheckIsInitialized();

            bool bHeld = false;

            if( !m_UpdateLock.IsHeldByCurrentThread )
            {
                m_UpdateLock.Enter( ref bHeld );
            }

            try
            {
                // Returns false only when the zone is already running with a connected session. If
                // it is running but disconnected, it goes through Starting again.
                if( IsRunning && ( GameController.SessionState.State == SessionStateValue.Connected ) )
                {
                    return false;
                }

                m_ZoneSM.MoveToState( ZoneState.Starting );
                GameController.Start();
                m_ZoneSM.MoveToState( ZoneState.Running );
            }
            finally
            {
                if( bHeld )
                {
                    m_UpdateLock.Exit( true );
                }
            }
            return true;
        }

        /// <summary>
        /// Unlike Start, this always restarts the controller and returns true.
        /// </summary>
        public virtual bool ReStart()
        {
            CheckIsInitialized();

            bool bHeld = false;

            if( !m_UpdateLock.IsHeldByCurrentThread )
            {
                m_UpdateLock.Enter( ref bHeld );
            }

            try
            {
                m_ZoneSM.MoveToState( ZoneState.Starting );

                GameController.Start();

                m_ZoneSM.MoveToState( ZoneState.Running );
            }
            finally
            {
                if( bHeld )
                {
                    m_UpdateLock.Exit( true );
                }
            }

            return true;
        }

        public virtual void Pause()
        {
            bool bHeld = false;

            if( !m_UpdateLock.IsHeldByCurrentThread )
            {
                m_UpdateLock.Enter( ref bHeld );
            }

            try
            {
                // Pausing twice does nothing. No initialization check is made here apart from the
                // GameController getter's assert.
                if( IsPaused )
                {
                    return;
                }

                GameController.Pause();

                m_ZoneSM.MoveToState( ZoneState.Paused );
            }
            finally
            {
                if( bHeld )
                {
                    m_UpdateLock.Exit( true );
                }
            }
        }

        public virtual void Resume()
        {
            bool bHeld = false;

            if( !m_UpdateLock.IsHeldByCurrentThread )
            {
                m_UpdateLock.Enter( ref bHeld );
            }

            try
            {
                CheckIsInitialized();

                // Does nothing if the zone is already running. Otherwise it resumes the controller
                // from Paused or any other non-running state.
                if( IsRunning )
                {
                    return;
                }

                GameController.Resume();

                m_ZoneSM.MoveToState( ZoneState.Running );
            }
            finally
            {
                if( bHeld )
                {
                    m_UpdateLock.Exit( true );
                }
            }
        }

        public virtual void RefreshPlayersState()
        {
        }

		/// <summary>
		/// Delays under 100 ms close at once. For example, 50 ms closes now, while 2 s stores a
		/// timeout that InternalUpdate advances on each update tick before closing with the saved
		/// reason.
		/// </summary>
		public void Close( TimeSpan delay, string reason )
		{
            if( delay.TotalMilliseconds < 100 )
            {
                Close( reason );
            }
            else
            {
                m_CloseDelay = new TimeOut( delay );
                m_CloseReason = reason;
            }
		}

        public virtual void Close( string reason )
        {
			Close(reason, false);
        }

		/// <summary>
		/// Pending commands are flushed before disposal. When isViewReused is true, open views are
		/// left in place.
		/// </summary>
		public virtual void Close( string reason, bool isViewReused )
		{
            if( Header != null )
            {
                LogChannel.Info( string.Format( "Closing zone (isViewReused - {0}) - {1} - {2}", isViewReused.ToString(), Header.Title, reason ) );
            }
            else if( Game != null )
            {
                LogChannel.Info( string.Format( "Closing zone (isViewReused - {0}) - {1} - {2}", isViewReused.ToString(), Game.Header.Title, reason ) );
            }
            else
            {
                LogChannel.Info( string.Format( "Closing zone (isViewReused - {0}) - {1}", isViewReused.ToString(), reason ) );
            }

            // Gives queued commands one last send while the zone is still open.
            FlushQueuedCommands();

            if (!isViewReused)
            {
                //  NOTE: Raise them (which will close them) in a big messy way
                //  NOTE: the primarily reason for not closing IGameViews the right way (with Dispose()) is the
                //  NOTE: combination of ref counting (from wpf data templates), standard code monkey usage of the
                //  NOTE: views (with use of the ContentPresenter),  machine old machines, and the persnickety
                //  NOTE: timings of various callbacks to handle removing the views and returning

                CloseExistingViews();
            }

			Dispose();
        }

        /// <summary>
        /// Looks up this zone's views through GameManager and closes each one in a UIAction raised
        /// asynchronously. Exceptions from the lookup and from each close are swallowed.
        /// </summary>
        void CloseExistingViews()
        {
            try
            {
                GameManager gmgr = ServiceLocator.Get<GameManager>();
                IList<IGameView> views = gmgr.FindAllViews( this );
                if( ( views != null ) && ( views.Count > 0 ) )
                {
                    EventHelper.RaiseAsync( new UIAction( () => { try { foreach( IGameView view in views ) { view.CloseGameView(); } } catch{} } ) );
                }
            }
            catch
            {
            }
        }
 
		/// <summary>
		/// Does nothing while running. If the zone is already waiting, the first timeout is kept,
		/// so repeated calls do not push the start back.
		/// </summary>
		public void DelayedStart(TimeSpan delay)
		{
            bool bHeld = false;

            if( !m_UpdateLock.IsHeldByCurrentThread )
            {
                m_UpdateLock.Enter( ref bHeld );
            }

            try
            {
                CheckIsInitialized();

                if( m_ZoneSM.CheckState( ZoneState.Running ) )
                {
                    return;
                }

                //  NOTE: re initializes the timeout delay
                if( !m_ZoneSM.CheckState( ZoneState.WaitingToStart ) )
                {
                    m_StartDelay = new TimeOut( delay );
                    m_ZoneSM.MoveToState( ZoneState.WaitingToStart );
                }
            }
            finally
            {
                if( bHeld )
                {
                    m_UpdateLock.Exit( true );
                }
            }
		}

        [UISynchronizationRequired]
        private void OnUpdateTimer( object state )
        {
            // Checked before locking to skip cheaply, and again after locking because the state
            // may have changed while waiting.
            if( !IsInitialized || IsDisposing || IsClosingOrClosed )
            {
                return;
            }

            bool bHeld = false;

            if( !m_UpdateLock.IsHeldByCurrentThread )
            {
                // Waits at most 50 ms for the lock. If it is busy, this tick is skipped and the
                // next one tries again.
                m_UpdateLock.TryEnter( 50, ref bHeld );
                if( !bHeld )
                {
                    //  Try again later...
                    return;
                }
            }

            try
            {
                // Once the controller is running and the session is connected, the 55 ms poller is
                // no longer needed, and only the shared group timer keeps ticking.
                if( ( m_ConnectUpdateTimer != null ) && ( GameController.ControllerState == GameControllerState.Running ) && SessionState.IsConnected )
                {
                    m_ConnectUpdateTimer.Dispose();
                    m_ConnectUpdateTimer = null;
                }

                if( !IsInitialized || IsDisposing || IsClosingOrClosed )
                {
                    return;
                }

                // Update runs only when InternalUpdate returns true, which is not the case on
                // ticks that wait to start or that close the zone.
                if( InternalUpdate() )
                {
                    Update();
                }
            }
            finally
            {
                if( bHeld )
                {
                    m_UpdateLock.Exit( true );
                }
            }
        }

        /// <summary>
        /// The delta is the time since the previous tick. For example, a tick 750 ms after the last
        /// one gives TimeDelta = 750 ms, which then feeds the start and close timeouts.
        /// </summary>
        private void EvaluateTimeDelta()
        {
            m_TimeDelta = DateTime.Now - m_LastUpdate;

            m_LastUpdate = DateTime.Now;
        }

        /// <summary>
        /// Override point for per-tick zone logic. It is called after the actors have updated and
        /// the queue has been flushed.
        /// </summary>
        protected virtual bool Update()
        {
            return true;
        }

        private bool InternalUpdate()
        {
            EvaluateTimeDelta();

            // While waiting to start, only the start timeout advances. When it expires Start runs,
            // and either way the tick ends before the actors update.
            if( m_ZoneSM.CheckState( ZoneState.WaitingToStart ) )
            {
                m_StartDelay.Update( TimeDelta );

                if( m_StartDelay.IsExpired )
                {
                    Start();
                }
                return false;
            }

            if( m_CloseDelay != null )
            {
                m_CloseDelay.Update( TimeDelta );

                if( m_CloseDelay.IsExpired )
                {
                    m_CloseDelay = null;

                    Close( m_CloseReason );
                    return false;
                }
            }

            for( int i = 0; i < m_Actors.Count; i++ )
            {
                m_Actors[ i ].Update();
            }

            //  NOTE: sends the queued commands once per update
            FlushQueuedCommands();

            return true;
        }

        /// <summary>
        /// Does nothing if the zone is closed or disposed, if sending is disabled, or if the
        /// session is not connected. In those cases commands stay queued.
        /// </summary>
        private void FlushQueuedCommands()
        {
            if( IsClosed || IsDisposingOrDisposed )
            {
                return;
            }

            if( !EnableSendQueuedCommands )
            {
                return;
            }

            if( ( m_QueuedCommands.Count > 0 ) && IsInitialized && SessionState.Check( SessionStateValue.Connected ) )
            {
                // The queue is copied and cleared before executing, so commands queued by
                // ExecuteGameCommand wait for the next flush. Duplicates run once: [A, B, A]
                // executes A, then B.
                List<GameCommand> prev = new List<GameCommand>( m_QueuedCommands );
                m_QueuedCommands.Clear();

                List<GameCommand> processedCmds = new List<GameCommand>();

                foreach( GameCommand cmd in prev )
                {
                    if( !processedCmds.Contains( cmd ) )
                    {
                        ExecuteGameCommand( cmd );
                        processedCmds.Add( cmd );
                    }
                }
            }
        }

        public bool IsActionRequired { get { return ServiceLocator.Get<ActionRequiredManager>().IsActionRequired( this ); } }

        protected void SetActionRequired( bool required, TimeSpan timeOut )
        {
            SetActionRequired(required, timeOut, TimeSpan.Zero);
        }

        /// <summary>
        /// Registers or cancels this zone with ActionRequiredManager. Listeners are notified
        /// asynchronously, but only while the zone is not closing or closed.
        /// </summary>
        protected virtual void SetActionRequired( bool required, TimeSpan timeOut, TimeSpan extraTimeOut )
        {
            ActionRequiredManager arm = ServiceLocator.Get<ActionRequiredManager>();
            if( required )
            {
                arm.ActionRequiredBy( this, timeOut );
            }
            else
            {
                arm.CancelActionRequiredBy( this, false );
            }
            if(!IsClosingOrClosed)
            {
                m_OnActionRequiredChanged.RaiseAsync( this, EventArgs.Empty );
            }
        }

        /// <summary>
        /// Cancels with true, unlike SetActionRequired(false), which passes false. It notifies
        /// listeners under the same not-closing condition.
        /// </summary>
        protected virtual void SetActionCompleted()
        {
            ActionRequiredManager arm = ServiceLocator.Get<ActionRequiredManager>();

            arm.CancelActionRequiredBy( this, true ); 
            if (!IsClosingOrClosed)
            {
                m_OnActionRequiredChanged.RaiseAsync( this, EventArgs.Empty );
            }
        }

        protected void HandleActionRequiredTimeOut()
        {
        }

        /// <summary>
        /// m_Actors is created in Initialize, so these accessors need an initialized zone.
        /// </summary>
        public int ActorCount { get { return m_Actors.Count; } }

        public Actor this[ int index ] { get { return m_Actors[ index ]; } }

        public Actor GetActorAt( int index ) { return m_Actors[ index ]; }

        /// <summary>
        /// The assert flags an actor added twice. Actors in the list are updated on each tick and
        /// cleared on dispose.
        /// </summary>
        protected void AddActor( Actor p )
        {
            DebugUtil.Assert( !m_Actors.Contains( p ), "duplicate actor" );
            m_Actors.Add( p );
        }

        protected void RemoveActor( Actor p )
        {
            m_Actors.Remove( p );
        }

        public virtual void ExecuteGameCommand( GameCommand cmd )
        {
        }

        /// <summary>
        /// Only adds to the queue. Sending happens during the next tick or Close, subject to
        /// FlushQueuedCommands' conditions.
        /// </summary>
        public void QueueGameCommand( GameCommand cmd )
        {
            DebugUtil.AssertNotNull( cmd );
            m_QueuedCommands.Add( cmd );
        }

        public void PlaySound( SoundType snd )
        {
            PlaySound( snd, SoundLevel.Normal );
        }

        public void PlaySound( SoundType snd, SoundLevel level )
        {
            ServiceLocator.Get<AudioManager>().Play( this, snd, level );
        }

        public virtual ReplayScript CurrentReplay { get { return ReplayScript.Empty; } }

        /// <summary>
        /// Both helpers go through m_Timers, which Dispose tears down and sets to null.
        /// </summary>
        protected SafeTimer GetTimer( string name )
        {
            return m_Timers.Find( name );
        }

        protected SafeTimer CreateTimer( string name, TimerCallback callback, object state, TimeSpan dueTime, TimeSpan period )
        {
            return m_Timers.Add( name, callback, state, dueTime, period );
        }

        public void SetFatalError( Exception ex, string message )
        {
            LogChannel.Fatal( ex, message );
        }
	}

    /// <summary>
    /// An Actor subclass that only passes its owning zone to the base constructor.
    /// </summary>
    public class Player : Actor
    {
        public Player( Zone owner ) : base( owner ) { }
    }
}
