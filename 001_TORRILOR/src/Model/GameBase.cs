/*
 * Tracks the zones that belong to one game and keeps the game's lifecycle state. Initialize binds
 * a header and a log channel once. OpenZone returns an existing zone with an equal header or
 * creates one through the GameFactory service, then subscribes to that zone's state changes. When
 * a subscribed zone reaches Closed it is removed, and in LastZoneClose mode the game closes itself
 * once the list is empty. Dispose moves the state machine through Closing to Closed, closing any
 * zones still held. m_Lock guards the zone list throughout.
 */
#pragma warning disable 618

using System;
using System.Collections.Generic;

using TORRILOR.Util.Patterns;
using TORRILOR.Util;
using TORRILOR.Localization;
using TORRILOR.Service;
using TORRILOR.Threading;
using TORRILOR.Model.ORM;
using TORRILOR.Game;

namespace TORRILOR.Model
{
    public abstract class GameBase : InitializeBase
    {
        /// <summary>
        /// Handlers are stored in a WeakEvent, not a normal delegate field. Every transition of
        /// m_State is forwarded here with empty arguments.
        /// </summary>
        public event EventHandler<EventArgs> OnGameBaseStateChanged
        {
            add { m_OnGameBaseStateChanged.Add( value ); }
            remove { m_OnGameBaseStateChanged.Remove( value ); }
        }

        private readonly WeakEvent m_OnGameBaseStateChanged = new WeakEvent();

        private GameHeader m_Header;
        private SyncLock m_Lock;
        private LogChannel m_LogChannel;
        private List<Zone> m_Zones;
        private GameCloseMode m_CloseMode;
        /// <summary>
        /// Starts at Invalid. Initialize moves it to Initialized, and Dispose moves it to Closing
        /// and then Closed.
        /// </summary>
        private StateMachine<GameBaseState> m_State;
        private EventHandler m_ZoneClosedCallback;

        public GameBase()
        {
            m_Lock = new SyncLock( "GameBase" );
            m_Zones = new List<Zone>();
            // One delegate instance is cached so the same object can be passed to both += and -=
            // on each zone's event.
            m_ZoneClosedCallback = new EventHandler( OnZoneClosed );
            // By default, closing the last open zone also closes the game.
            m_CloseMode = GameCloseMode.LastZoneClose;
            m_State = new StateMachine<GameBaseState>( GameBaseState.Invalid );
            m_State.OnStateChange += OnStateChange;
        }

        public GameHeader Header { get { return m_Header; } }

        public LogChannel LogChannel { get { return m_LogChannel; } }

        public GameCloseMode CloseMode { get { return m_CloseMode; } set { m_CloseMode = value; } }

        public bool IsClosing { get { return m_State.CheckState( GameBaseState.Closing ); } }

        public GameBaseState GameBaseState { get { return m_State.Current; } }

        /// <summary>
        /// Must run before zones are opened, because OpenZone and OnZoneClosed write to LogChannel,
        /// which stays null until this method sets it.
        /// </summary>
        public virtual void Initialize( GameHeader header )
        {
            DebugUtil.AssertNotNull( header );
            DebugUtil.Assert( !IsInitialized, "attempt to initialize more than once" );

            CheckNotDisposed();

            // A second call is ignored, so the first header and log channel stay in place.
            if( IsInitialized )
            {
                return;
            }

            m_Header = header;
            m_LogChannel = Log.FindOrCreate( "GameLog-" + header.Title );

            IsInitialized = true;

            m_State.MoveToState( GameBaseState.Initialized );
            LogChannel.Info( string.Format( "Game Initialized ({0}) {1}", header.GetType(), header.Title ) );
        }

        public void Close()
        {
            Dispose();
        }

        /// <summary>
        /// Under the lock, each remaining zone is unsubscribed before it is closed. As a result,
        /// its Closed transition does not reach OnZoneClosed while the list is being walked.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            m_State.MoveToState( GameBaseState.Closing );

            if( disposing )
            {
                using( m_Lock.SafeEnter() )
                {
                    foreach( Zone zone in m_Zones )
                    {
                        zone.OnZoneStateChanged -= m_ZoneClosedCallback;
                        if( !zone.IsClosingOrClosed )
                        {
                            zone.Close( "Disposing game" );
                        }
                    }
                    m_Zones.Clear();
                } //  using( m_Lock.SafeEnter() )
                // Clearing the cached delegate keeps it from being reused once the zones are gone.
                m_ZoneClosedCallback = null;
            }

            // Closed is entered whether or not disposing is true. The log channel is released only
            // after the state handlers have run.
            m_State.MoveToState( GameBaseState.Closed );
            
            m_LogChannel = null;

            base.Dispose( disposing );
        }

        /// <summary>
        /// The ORM key is built from Header's string form plus "/WAITLISTZONE_" and a GUID in "n"
        /// format (32 hex digits, no hyphens), so each call gets a distinct key. The transaction
        /// only lasts for InitORM.
        /// </summary>
        public WaitListZoneHeader CreateWaitListZoneHeader()
        {
            WaitListZoneHeader hdr = new WaitListZoneHeader( Header );
            using( FakeORMTransaction tx = new FakeORMTransaction() )
            {
                hdr.InitORM( Header + "/WAITLISTZONE_" + Guid.NewGuid().ToString( "n" ), Header, tx ); 
            }

            return hdr;
        }

        public int ZoneCount { get { CheckNotDisposed(); return m_Zones.Count; } }

        /// <summary>
        /// Returns null for an out-of-range index, for example -1 or ZoneCount, instead of
        /// throwing.
        /// </summary>
        public Zone GetZoneAt( int index )
        {
            using( m_Lock.SafeEnter() )
            {
                CheckNotDisposed();

                if( ( index < 0 ) || ( index >= m_Zones.Count ) )
                {
                    return null;
                }
                return m_Zones[ index ];
            } //  using( m_Lock.SafeEnter() )
        }

        /// <summary>
        /// A header belonging to another game returns null straight away, without taking the lock.
        /// </summary>
        public Zone FindZone( ZoneHeader hdr )
        {
            DebugUtil.AssertNotNull( hdr );

            if( !hdr.GameHeader.Equals( Header ) )
            {
                return null;
            }

            using( m_Lock.SafeEnter() )
            {
                CheckNotDisposed();

                for( int i = 0; i < m_Zones.Count; i++)
                {
                    if( m_Zones[ i ].Header.Equals( hdr ) )
                    {
                        return m_Zones[ i ];
                    }
                }
                return null;
            } //  using( m_Lock.SafeEnter() )
        }

        /// <summary>
        /// Lookup and creation happen under one lock, so two callers with equal headers get the
        /// same Zone rather than two.
        /// </summary>
        internal virtual Zone OpenZone( ZoneHeader zoneHeader )
        {
            DebugUtil.AssertNotNull( zoneHeader );
            DebugUtil.Assert( zoneHeader.GameHeader.Equals( Header ), "game header mismatch" );

            if( !zoneHeader.GameHeader.Equals( Header ) )
            {
                throw new InvalidOperationException( "invalid game header mismatch" );
            }

            LogChannel.Info( string.Format( "Trying to open Zone - {0} on {1}", zoneHeader.Title, zoneHeader.GameHeader.Host ) );

            Zone zone = null;

            using( m_Lock.SafeEnter() )
            {
                CheckNotDisposed();

                for( int i = 0; i < m_Zones.Count; i++ )
                {
                    if( m_Zones[ i ].Header.Equals( zoneHeader ) )
                    {
                        zone = m_Zones[ i ];
                        break;
                    }
                }

                if( zone == null)
                {
                    zone = ServiceLocator.Get<GameFactory>().Create( this, zoneHeader);

                    DebugUtil.AssertNotNull( zone );

                    m_Zones.Add( zone );

                    // Removing before adding keeps the handler to one subscription even if the
                    // factory returned a zone that was already wired.
                    zone.OnZoneStateChanged -= m_ZoneClosedCallback;
                    zone.OnZoneStateChanged += m_ZoneClosedCallback;

                    LogChannel.Info( "Zone created - " + zoneHeader.Title );
                }
                else
                {
                    LogChannel.Info( "Zone Already Open - " + zoneHeader.Title );
                }

                DebugUtil.Assert( zone.ZoneState != ZoneState.Closed, "unexpected zone is closed" );
            } //  using( m_Lock.SafeEnter() )

            return zone;
        }

        /// <summary>
        /// Raised for every zone state transition. Only the Closed state causes removal, and the
        /// switch on CloseMode picks what follows.
        /// </summary>
        private void OnZoneClosed( object sender, EventArgs args )
        {
            Zone zone = sender as Zone;

            DebugUtil.AssertNotNull( zone );

            DebugUtil.Assert( m_Zones.Contains( zone ), "zone not owned by game" );

            if( zone.ZoneState == ZoneState.Closed )
            {
                using( m_Lock.SafeEnter() )
                {
                    CheckNotDisposed();

                    m_Zones.Remove( zone );

                    zone.OnZoneStateChanged -= m_ZoneClosedCallback;

                    switch( CloseMode )
                    {
                        case GameCloseMode.Explicit: break;
                        // With LastZoneClose, removing the final zone takes the count to 0 and the
                        // game disposes itself.
                        case GameCloseMode.LastZoneClose: if( m_Zones.Count <= 0 ) { Close(); } break;
                        case GameCloseMode.PrimaryZoneClose: break;
                    } 
                } //  using( m_Lock.SafeEnter() )
            } //  if()
        }

        /// <summary>
        /// Relays state machine transitions to OnGameBaseStateChanged subscribers.
        /// </summary>
        void OnStateChange( object sender, EventArgs e )
        {
            m_OnGameBaseStateChanged.Raise( this, EventArgs.Empty );
        }
    }
}
