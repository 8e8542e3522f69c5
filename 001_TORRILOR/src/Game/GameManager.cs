using System;
using System.Collections.Generic;

using TORRILOR.Util;
using TORRILOR.Service;
using TORRILOR.Model;
using TORRILOR.View;
using TORRILOR.Threading;

namespace TORRILOR.Game
{
    #region GameManager
    /// <summary>
    /// class that manages games and zones and can change modes between games
    /// Responsible for: creating type of game and the mode of game (Client or Player with AI or Multiple Players All local etc)
    ///                  initializing the game
    ///                  creating the first Zone
    ///                  cleaning up and navigating the Zone's hierarchy when user quits/closes
    ///                  navigating into other Zones and if need be changing the mode of the game
    /// </summary>
    public class GameManager : BaseTORRILORService<GameManager>
    {
        #region Constants

        private const int START_DELAY_MILLISECS = 5;
        private const string SYNC_LOCK_NAME     = "GameManager";

        #endregion

        #region Members

        private List<ActiveGameRecord> m_ActiveGames;
        private List<IGameView>        m_ViewsMarkedForDeletion;

        private SyncLock       m_Lock;
        private volatile bool  openBusy;
        private LogChannel     m_GameManagerLog;

        #endregion

        #region Construction
        internal GameManager() : base(false)
        {
            m_ActiveGames            = new List<ActiveGameRecord>();
            m_ViewsMarkedForDeletion = new List<IGameView>();
            m_Lock                   = new SyncLock(SYNC_LOCK_NAME);
            m_GameManagerLog         = Log.FindOrCreate(SYNC_LOCK_NAME);
        }

        protected override void Dispose(bool disposing)
        {
            CloseAllGames();
            base.Dispose(disposing);
        }
        #endregion

        #region Properties

        public LogChannel LogChannel
        {
            get
            {
                return m_GameManagerLog;
            }
        }

        public List<IGameView> ViewsMarkedForDeletion
        {
            get
            {
                return m_ViewsMarkedForDeletion;
            }
        }
        #endregion

        #region Game Opening / Closing

        /// <summary>
        /// Open a game provided only it's header, assumes only one game of that type allowed at a time
        /// </summary>
        public IGameView Open(GameHeader gameHeader)
        {
            DebugUtil.AssertNotNull(gameHeader);
            return Open(gameHeader, null, null, null, GameViewShowMode.Show, NamedArgumentList.Empty);
        }
        public IGameView Open(GameHeader gameHeader, NamedArgumentList args)
        {
            DebugUtil.AssertNotNull(gameHeader);
            return Open(gameHeader, null, null, null, GameViewShowMode.Show, args);
        }
        public IGameView Open(ZoneHeader zoneHeader, NamedArgumentList args)
        {
            DebugUtil.AssertNotNull(zoneHeader);
            return Open(zoneHeader.GameHeader, zoneHeader, null, null, GameViewShowMode.Show, args);
        }
        public IGameView Open(GameHeader gameHeader, GameViewShowMode showMode, NamedArgumentList args)
        {
            DebugUtil.AssertNotNull(gameHeader);
            return Open(gameHeader, null, null, null, showMode, args);
        }

        /// <summary>
        /// Open a game provided only it's header and the zone to open initially
        /// </summary>
        public IGameView Open(GameHeader gameHeader, ZoneHeader zoneHeader, GameViewShowMode showMode, NamedArgumentList args)
        {
            DebugUtil.AssertNotNull(gameHeader); DebugUtil.AssertNotNull(zoneHeader);
            return Open(gameHeader, zoneHeader, null, null, showMode, args);
        }

        //*****************************************************************************
        public GameBase OpenGameOnly(GameHeader gameHeader, NamedArgumentList args)
        /// open a game and ignore the zone initially
        ///*****************************************************************************
        {
            DebugUtil.AssertNotNull(gameHeader); DebugUtil.AssertNotNull(args);

            LogChannel.Info("GameManager.OpenGameOnly with gameHdr " + gameHeader.Title, null);

            GameBase game = null;
            using (m_Lock.SafeEnter())
            {
                ActiveGameRecord record = FindInternal(gameHeader);
                if (record == null)
                {
                    // The game is not yet open, create the game:
                    GameFactory gameFactory = ServiceLocator.Get<GameFactory>();
                    DebugUtil.AssertNotNull(gameFactory); 
                    game = gameFactory.Create(gameHeader); DebugUtil.AssertNotNull(game);
                    game.OnGameBaseStateChanged += OnGameBaseStateChanged;

                    record = new ActiveGameRecord(game);        // record for keeping track of game state
                    Add(record);
                }
                else
                    game = record.Game;
            }
            return game;
        }
        //*****************************************************************************
        public Zone OpenZoneOnly(ZoneHeader zoneHdr, NamedArgumentList args = null)
        //*****************************************************************************
        {
            DebugUtil.AssertNotNull(zoneHdr); DebugUtil.AssertNotNull(args);

            // The game is always opened with empty arguments here; args only feed the StartDelay
            // lookup below.
            GameBase game = OpenGameOnly(zoneHdr.GameHeader, NamedArgumentList.Empty);
            DebugUtil.AssertNotNull(game);
            Zone zone = game.OpenZone(zoneHdr); DebugUtil.AssertNotNull(zone);

            // StartDelay defaults to START_DELAY_MILLISECS, which is 5 ms.
            TimeSpan startDelay = args.Get("StartDelay", TimeSpan.FromMilliseconds(START_DELAY_MILLISECS));

            // A zero or negative StartDelay, or a zone that is already running or has no update
            // loop, falls through to an immediate Start instead of a delayed one.
            if (zone.UseUpdateLoop && !zone.IsRunning && startDelay.TotalMilliseconds > 0)
            {
                LogChannel.Info("OpenZoneOnly - Starting delayed zone: " + zone.Header.Title, null);
                zone.DelayedStart(startDelay);
            }
            else
            {
                LogChannel.Info("OpenZoneOnly - Starting zone: " + zone.Header.Title, null);
                zone.Start();
            }
             
            return zone;
        }
        //*****************************************************************************
        [UISynchronizationRequired]
        public IGameView Open(GameHeader gameHdr, ZoneHeader zoneHdr, GameViewContainer parentView, string viewTemplateName, GameViewShowMode showMode, NamedArgumentList args)
        /// <summary>This is the main entry point into your game. tell everything to open initially</summary>
        /// <param name="gameHdr">Game header containing reference to type of game to open</param>
        /// <param name="zoneHdr">initial zone to open, if null, the default zone is opened</param>
        /// <param name="args">Optional arbitrary arguments that can be passed to the game, zone</param>
        /// <returns>The first game view to be displayed, if this view is closed.. then the application is terminated</returns>
        //*****************************************************************************
        {
            DebugUtil.AssertNotNull(gameHdr); DebugUtil.AssertNotNull(args); IGameView gameView = null;
            using (m_Lock.SafeEnter())
            {
                // openBusy catches a nested Open on the same thread, which the lock alone would
                // let through if it is re-entrant; the finally block always clears it, even when
                // opening fails.
                DebugUtil.Assert(openBusy == false, "GameManager.Open re-entrant"); openBusy = true;
                try
                {
                    // have to make sure that we get a valid zone header

                    if (zoneHdr == null) zoneHdr = gameHdr.DefaultZone;
                    
                    DebugUtil.AssertNotNull(zoneHdr);
                    if (zoneHdr == null)
                        throw new GameException("Error while opening game, no zone (or default) supplied");

                    LogChannel.Info(String.Format("GameManager.OpenZone gameHdr({0}): {1}. Zone({2}): {3}", gameHdr.GetType(), gameHdr.Title, zoneHdr.GetType(), zoneHdr.Title), null);

                    // first check if the game is open, if not, open the game.  this is as simple as creating it (we won't open an initial zone)
                    GameBase game = this.OpenGameOnly(gameHdr, args);
                    if (game == null)
                       LogChannel.Info("GameManager.OpenZone Attempted to open a game that has not been initialized or has been disposed", null);

                    DebugUtil.AssertNotNull(game);
                    DebugUtil.Assert(game.IsInitialized, "Attempted to open a game that has not been initialized or has been disposed");
                    ActiveGameRecord record = FindInternal(gameHdr); DebugUtil.AssertNotNull(record);
                    if (record == null)
                       LogChannel.Info("GameManager.OpenZone. ActiveGameRecord is null", null);

                    //  if we already have an open zone, then see if it's for the current zone header
                    //
                    // every game requires at least one zone (unless game type is a simple-zone), and the zone 
                    // tells the game what game view to display (each view represents a specific zone instance)
                    //
                    Zone zone = game.OpenZone(zoneHdr);
                    DebugUtil.AssertNotNull(zone);
                 
                    if (zone == null)
                    {
                        LogChannel.Info("GameManager.OpenZone. Zone is null, it could not be open", null);
                        return null;
                    }
                    if (zone.IsDisposed)
                    {
                        LogChannel.Info("GameManager.OpenZone. Zone is disposed, it could not be open", null);
                        return null;
                    }

                    // Views are created only when NoGameView is false, so zones that have no view
                    // still get started below and gameView stays null.
                    if (!zone.NoGameView)
                    {
                        LogChannel.Info("GameManager.OpenZone with gameHdr: zone has no game view...", null);
                        ViewFactory viewFactory = ServiceLocator.Get<ViewFactory>(); DebugUtil.AssertNotNull(viewFactory);

                        //
                        // it's usually a good idea to give the zone a chance to re-use the game view, each view is created with a different instance of 
                        // the zone, but it's likely that many zones will share the same view
                        //
                        ActiveZoneViews zoneViews = record.Find(zone);
                        if (zoneViews != null && zoneViews.Count > 0)
                        {
                            gameView = zoneViews.GetAt(0);
                            DebugUtil.AssertNotNull(gameView);
                            DebugUtil.Assert(ReferenceEquals(zone, gameView.Zone), "zone doesn't match view");
                            if (!ReferenceEquals(zone, gameView.Zone))
                                LogChannel.Info("GameManager.OpenZone. Found an active view but zone doesn't match view", null);
                        }
                        else
                        {
                            LogChannel.Info("GameManager.OpenZone. No active view and trying to create the view", null);

                            if (!String.IsNullOrEmpty(viewTemplateName))
                            {
                                gameView = viewFactory.Create(zone, parentView, viewTemplateName, args);
                                LogChannel.Info("GameManager.OpenZone. Creating the view from the " + viewTemplateName + "...", null);
                            }
                            else
                            {
                                gameView = viewFactory.Create(zone, parentView, args);
                                LogChannel.Info("GameManager.OpenZone. Creating the view from the empty template...", null);
                            }

                            DebugUtil.AssertNotNull(gameView);

                            // The closed handler must be attached before the view is shown, so
                            // that closing it always removes it from the record and can close the
                            // zone.
                            gameView.GameViewClosedEvent += OnGameViewClosed;

                            record.Add(gameView);
                            LogChannel.Info("GameManager.OpenZone. Adding the view to ActiveGameRecord ...", null);
                            // Right after creation this zone must hold exactly this one view; any
                            // other count means a stale view record survived.
                            DebugUtil.Assert(record.Find(zone) != null && record.Find(zone).Count == 1, "invalid view create!");
                        }
                    }

                    // We wait until after we create the view to start the Zone since the Zone may use the update
                    // loop immediately when it starts and thus the view will be start having OnUpdate functions called
                    // prior to it being created.  This can unexpected cause issued if the view depends upon the OnViewInitialized
                    // function being called prior to the OnUpdate function

                    if (gameView != null && gameView.Zone != null && gameView.Zone.IsDisposed == true)
                    {
                        LogChannel.Info("GameManager.OpenZone. Zone is disposed, it could not be open", null);
                        return null;
                    }

                    //
                    // the ViewContainer is the window the view lives in
                    //
                    if (gameView != null)
                    {
                        DebugUtil.AssertNotNull(gameView.ViewContainer);
                        if (gameView.ViewContainer != null)
                        {
                            gameView.ViewContainer.Show(showMode);
                            LogChannel.Info("GameManager.OpenZone with gameHdr: View displayed...", null);
                        }
                        else
                            LogChannel.Warning(String.Format("Warning - View with no ViewContainer - GameManager.OpenZone - gameHdr({0}): {1}. Zone({2}): {3}", gameHdr.GetType(), gameHdr.Title, zoneHdr.GetType(), zoneHdr.Title), null);
                            
                    }

                    // This is the same StartDelay rule as in OpenZoneOnly, except that a zero
                    // delay still goes through DelayedStart.
                    TimeSpan startDelay = args.Get("StartDelay", TimeSpan.FromMilliseconds(START_DELAY_MILLISECS));

                    // this delayed start, allows the rest of the app/gameview to get updated
                    if (zone.UseUpdateLoop && !zone.IsRunning)
                    {
                        zone.DelayedStart(startDelay);
                        LogChannel.Info("GameManager.OpenZone. Starting the delayed zone...", null);
                    }
                    else
                    {
                        zone.Start();
                        LogChannel.Info("GameManager.OpenZone. Starting the zone...", null);
                    }

                }
                catch (Exception ex)
                {
                    // Every failure is swallowed and logged, so callers see only a null return, or
                    // a view whose zone never started.
                    LogChannel.Error(ex, "GameManager.Open", null);
                }
                finally
                {
                    openBusy = false;
                }
            }

            // zoneHdr has already been replaced by the default zone here; if that default was also
            // null, this line throws after the lock has been released.
            LogChannel.Info(String.Format("GameManager.OpenZone gameHdr({0}): {1}. Zone({2}): {3}. Finished open function", gameHdr.GetType(), gameHdr.Title, zoneHdr.GetType(), zoneHdr.Title), null);

            // The zone is checked again outside the lock, because it can be disposed between
            // starting it and returning the view.
            if (gameView != null && gameView.Zone != null && gameView.Zone.IsDisposed == true)
            {
                LogChannel.Info("GameManager.OpenZone. Zone is disposed, it could not be open", null);
                return null;
            }

            return gameView;
            
        }
        //*****************************************************************************
        public void CloseAllGames()
        /// <summary>Close all games, regardless of number of zones on each game</summary>
        //*****************************************************************************
        {
            // The list is copied first because Close can raise the Closed state, whose handler
            // removes records from m_ActiveGames during iteration.
            List<ActiveGameRecord> games = null;
            lock (m_ActiveGames)
                 games = new List<ActiveGameRecord>(m_ActiveGames);

            foreach (ActiveGameRecord game in games)
                game.Game.Close();
        }
        #endregion

        #region View / Zone Management

        /// <summary>
        /// Moves the view from the old game's record to the new one; assigning the view's current
        /// zone again changes nothing.
        /// </summary>
        [UISynchronizationRequired]
        public void AssignZone(IGameView view, Zone zone)
        /// <summary>This reassigns the view's control to the supplied zone, this is typically done when context switch from one zone to another</summary>
        //*****************************************************************************
        {
            DebugUtil.AssertNotNull(view); DebugUtil.AssertNotNull(zone); DebugUtil.Assert(zone.IsInitialized, "zone is uninitialized");

            using (m_Lock.SafeEnter())
            {
                DebugUtil.AssertNotNull(m_ActiveGames);
                lock (m_ActiveGames)
                {
                    //
                    // The view is closing a zone and then opening up a new one, we need to remove the window from
                    // the old game and add it to the new game
                    //
                    if (view.Zone != null)
                    {
                        if (ReferenceEquals(view.Zone, zone))
                        {
                            return;
                        }

                        ActiveGameRecord oldRecord = FindInternal(view.Zone.Game.Header);
                        DebugUtil.AssertNotNull(oldRecord);

                        ActiveZoneViews oldZoneRecord = oldRecord.Find(view.Zone);
                        if (oldZoneRecord != null)
                            oldZoneRecord.Remove(view);
                    }

                    // The new zone's game must already have a record, which Open or OpenGameOnly
                    // creates; a null record fails at the Add below.
                    ActiveGameRecord newRecord = FindInternal(zone.Game.Header);

                    DebugUtil.AssertNotNull(newRecord);

                    view.Zone = zone;
                    newRecord.Add(view);

                
                }
            }

        }

        #endregion

        #region Game Instance Queries

        /// <summary>
        /// Search for an active game instance
        /// </summary>
        /// <param name="hdr">Header associated with the game</param>
        /// <returns>The instance of the game if found, null otherwise</returns>
        public GameBase Find(GameHeader hdr)
        {
            DebugUtil.AssertNotNull(hdr);
            ActiveGameRecord rec = FindInternal(hdr);
            if (rec != null)
                return rec.Game;

            return null;
        }

        /// <summary>
        /// Search for an active zone instance
        /// </summary>
        /// <param name="hdr">Header associated with the zone</param>
        /// <returns>The instance of the zone if found, null otherwise</returns>
        public Zone Find(ZoneHeader hdr)
        {
            DebugUtil.AssertNotNull(hdr);
            ActiveGameRecord rec = FindInternal(hdr.GameHeader);
            if (rec != null)
                return rec.Game.FindZone(hdr);

            return null;
        }

        /// <summary>
        /// Search for active game instances whose header is of the given type
        /// </summary>
        /// <param name="type">Type of the game header</param>
        /// <returns>The matching game instances, empty if none are found</returns>
        public GameBase[] FindByType(Type type)
        {
            DebugUtil.AssertNotNull(type);
            ActiveGameRecord[] recs = FindTypeInternal(type);
            DebugUtil.AssertNotNull(recs);

            List<GameBase> result = new List<GameBase>();
            foreach (ActiveGameRecord rec in recs)
                result.Add(rec.Game);

            return result.ToArray();
        }


        /// <summary>
        /// Find all the open views for the associated zone
        /// </summary>
        /// <param name="zone">The zone associated with the view</param>
        /// <returns>List of 0 or more views</returns>
        public IList<IGameView> FindAllViews(Zone zone)
        {
            DebugUtil.AssertNotNull(zone);
            return FindAllViews(zone.Header);
        }

        /// <summary>
        /// Find all the open views for the associated zone
        /// </summary>
        /// <param name="hdr">The zone header associated with the view</param>
        /// <returns>List of 0 or more views</returns>
        public IList<IGameView> FindAllViews(ZoneHeader hdr)
        {
            DebugUtil.AssertNotNull(hdr);
            IList<IGameView> result = new List<IGameView>();
            if (hdr == null)
                return result;

            ActiveGameRecord rec = FindInternal(hdr.GameHeader);
            if (rec != null)
            {
                ActiveZoneViews zoneViews = rec.Find(hdr);
                if (zoneViews != null)
                    result = zoneViews.GetAll();
            }

            return result;
        }
        #endregion

        #region Views marked for deletion
        /// <summary>
        /// call to place a view that will be deleted in the management system, this will be cleaned up when the CloseAllGames is called
        /// </summary>
        /// <param><see cref="IGameView">The IGameView</see></param>
        public void MarkViewForDeletion(IGameView view)
        {
            lock(m_ViewsMarkedForDeletion)
                m_ViewsMarkedForDeletion.Add(view);
        }
        /// <summary>
        /// call to remove a view that is planned to be deleted with the CloseAllGames method
        /// This can occur when a particular GameViews cleanup method is called and the application wants to close the GameView's associated Zone prior to the
        /// entire CloseAllGames method being called
        /// </summary>
        /// <param><see cref="IGameView">The IGameView</see></param>
        public void RemoveViewMarkedForDeletion(IGameView view)
        {
            lock(m_ViewsMarkedForDeletion)
                m_ViewsMarkedForDeletion.Remove(view);
        }
        #endregion

        #region Game Manager status
        /// <summary>
        /// provides a list of active games for interrogation
        /// </summary>
        public IList<ActiveGameRecord> GetActiveGameList()
        {
            // The copy is taken without the lock, so it can race with Add or Remove on another
            // thread.
            return new List<ActiveGameRecord>(m_ActiveGames);
        }

        public bool IsGameActive(GameHeader hdr)
        {
            foreach( ActiveGameRecord game in GetActiveGameList())
            {
                // Matches headers by Equals, the same rule FindInternal uses, so two games count
                // as one only when their headers compare equal.
                if( game.GameHeader.Equals(hdr))
                    return true;
            }
            return false;
        }
        #endregion

        #region Event handlers
        /// <summary>
        /// Handler that is called when the state of the GameBase object changes, typically when it goes into Closing state
        /// </summary>
        ///*****************************************************************************
        private void OnGameBaseStateChanged(object sender, EventArgs args)
        {
            GameBase game = sender as GameBase; DebugUtil.AssertNotNull(game);
            if (game == null) return;

            GameBaseState state = game.GameBaseState;
            // Only the Closed state drops the record; Closing and other states leave the game
            // findable until it is fully closed.
            if (state == GameBaseState.Closed)
            {
                // The game is closed, stop listening and drop its record
                game.OnGameBaseStateChanged -= OnGameBaseStateChanged;

                lock (m_ActiveGames)
                {
                    ActiveGameRecord record = FindInternal(game.Header);
                    if (record != null)
                        m_ActiveGames.Remove(record);
                }
            }
        }
        //*****************************************************************************
        [UISynchronizationRequired]
        private void OnGameViewClosed(object sender, EventArgs args)
         //*****************************************************************************
        {
            IGameView gameView = sender as IGameView; DebugUtil.AssertNotNull(gameView);
            if (gameView == null) return;

            // The handler is detached first so a view that raises its close more than once is
            // handled only once.
            gameView.GameViewClosedEvent -= OnGameViewClosed;

            ActiveGameRecord record = FindInternal(gameView);
            if (record != null)
            {
                // The view is removed before counting, so LastViewClose below sees zero once the
                // final view is gone.
                record.Remove(gameView);

                DebugUtil.AssertNotNull(gameView.Zone);
                if (gameView.Zone == null)
                    return;

                // A zone that is already closing needs no second Close.
                if (gameView.Zone.IsClosingOrClosed)    // there is nothing to do but to wait for the zone to go away
                    return;

                TaskManager taskManager = ServiceLocator.Get<TaskManager>();

                switch (gameView.Zone.CloseMode)
                {
                    case ZoneCloseMode.Explicit:
                        // Don't close the zone, even if the last view is closed (the app will do it)
                        break;

                    case ZoneCloseMode.PrimaryViewClose:

                        // A zone still on the wait list is kept open; PrimaryViewClose closes it
                        // only when its primary view closes.
                        if (!gameView.IsPrimaryView || TORRILORApplication.Current.GetService<WaitListManager>().Find(gameView.Zone.Header) != null)
                            break;
                                                 
                        // The close is queued on the task manager instead of running inside this
                        // UI event handler, and the zone is passed as state rather than captured.
                        taskManager.QueueWorkItem((state) => { ((Zone)state).Close("primary view closed"); }, gameView.Zone);
                        break;

                    case ZoneCloseMode.LastViewClose:

                        ActiveZoneViews zoneViews = record.Find(gameView.Zone);
                        // A missing entry also counts as no views, because Remove deletes the
                        // entry once its count reaches zero.
                        if (zoneViews == null || zoneViews.Count == 0)
                        {
                            // close the entire zone
                            if (TORRILORApplication.Current.GetService<WaitListManager>().Find(gameView.Zone.Header) == null)
                            {
                                taskManager.QueueWorkItem((state) => { ((Zone)state).Close("Last view closes zone because ZoneCloseMode = LastViewClose (no more views)"); }, gameView.Zone);    
                            }
                        }
                        break;
                }
            }
        }

        #endregion

        #region Indexing Internal Functions
        
        private void Add(ActiveGameRecord rec)
        /// <summary>
        /// add to local cache for quick lookup
        /// </summary>
        //*****************************************************************************
        {
            DebugUtil.AssertNotNull(rec);
            DebugUtil.AssertNotNull(rec.Game); DebugUtil.AssertNotNull(rec.GameHeader);

            lock (m_ActiveGames)
                m_ActiveGames.Add(rec);
        }

        private ActiveGameRecord FindInternal(GameBase game)
        //*****************************************************************************
        {
            DebugUtil.AssertNotNull(game); DebugUtil.AssertNotNull(game.Header);
            return FindInternal(game.Header);
        }
        //*****************************************************************************
        private ActiveGameRecord FindInternal(GameHeader gameHdr)
        //*****************************************************************************
        {
            DebugUtil.AssertNotNull(gameHdr);
            // Header equality decides identity, so only one record exists per header, which is the
            // premise behind the "one game of that type" rule in Open.
            lock (m_ActiveGames)
            {
                foreach (ActiveGameRecord rec in m_ActiveGames)
                {
                    if (rec.GameHeader.Equals(gameHdr))
                        return rec;
                }
            }

            return null;
        }

        private ActiveGameRecord[] FindTypeInternal(Type type)
        //*****************************************************************************
        {
            DebugUtil.AssertNotNull(type);

            List<ActiveGameRecord> result = new List<ActiveGameRecord>();
            lock (m_ActiveGames)
            {
                foreach (ActiveGameRecord rec in m_ActiveGames)
                {
                    // Only the exact header type matches; headers of derived types are not
                    // included.
                    if (rec.GameHeader.GetType().Equals(type))
                        result.Add(rec);
                }
            }

            return result.ToArray();
        }

        private ActiveGameRecord FindInternal(IGameView view)
        //*****************************************************************************
        {
            DebugUtil.AssertNotNull(view);

            lock (m_ActiveGames)
            {
                foreach (ActiveGameRecord rec in m_ActiveGames)
                {
                    // The game reference is checked first, to avoid a dictionary lookup in records
                    // belonging to other games.
                    if (ReferenceEquals(rec.Game, view.Game) && rec.Contains(view))
                        return rec;
                }
            }

            return null;
        }  
        #endregion

        #region ActiveGameRecord
        /// <summary>
        /// Active game record contains the list of views opened for each game
        /// </summary>
        public class ActiveGameRecord
        {
            #region Members

            private GameBase m_Game;
            /// <summary>
            /// The dictionary uses OrdinalIgnoreCase, so ObjectIDs that differ only in case share
            /// one entry.
            /// </summary>
            private Dictionary<string, ActiveZoneViews> m_Views;     // keyed by the zone header's objectID

            #endregion

            #region Construction

            public ActiveGameRecord(GameBase game)
            //*****************************************************************************
            {
                DebugUtil.AssertNotNull(game);
                m_Game = game;
                m_Views = new Dictionary<string, ActiveZoneViews>(StringComparer.OrdinalIgnoreCase);
            }

            #endregion

            #region Properties

            public GameBase Game
            {
                get
                {
                    return m_Game;
                }
            }

            public GameHeader GameHeader
            {
                get
                {
                    return m_Game.Header;
                }
            }

            public int Count
            {
                get
                {
                    return m_Views.Count;
                }
            }

            #endregion

            #region Methods
            public ActiveZoneViews Find(ZoneHeader header)
            //*****************************************************************************
            {
                DebugUtil.AssertNotNull(header);

                 // Once the game is disposing, every lookup returns null, so callers treat the
                 // zone as having no views.
                 if (m_Game == null || m_Game.IsDisposingOrDisposed)
                    return null;
                 
                Zone zone = m_Game.FindZone(header);
                if (zone != null)
                    return Find(zone);

                return null;
            }
            //*****************************************************************************
            public ActiveZoneViews Find(Zone zone)
            //*****************************************************************************
            {
                DebugUtil.AssertNotNull(zone);

                ActiveZoneViews views = null;
                if (m_Views.TryGetValue(zone.Header.ObjectID, out views))
                    return views;

                return null;
            }
            //*****************************************************************************
            public void Add(IGameView view)
            //*****************************************************************************
            {
                DebugUtil.AssertNotNull(view);
                DebugUtil.AssertNotNull(view.Zone);
                DebugUtil.Assert(view.Zone.Game == m_Game, "Attempted to add a view with mismatched game");

                // the header has to be valid
                if (!view.Zone.Header.IsObjectIDValid)
                    throw new InvalidOperationException("Cannot open a view for a zone with an invalid ORM id");

                // if the zone is already closed, then there is no way they will open it in the future
                // Allow a named zone to be reused when window is closed
                    
                ActiveZoneViews views = null;
                if (!m_Views.TryGetValue(view.Zone.Header.ObjectID, out views))
                {
                    views = new ActiveZoneViews(view.Zone);
                    m_Views.Add(view.Zone.Header.ObjectID, views);
                }

                DebugUtil.AssertNotNull(views);

                // The stored entry can belong to an earlier zone instance with the same ObjectID
                // that has since closed; when it has no views left, it is replaced so the reopened
                // zone can be tracked.
                if (views.Zone.IsClosingOrClosed || views.Zone.IsDisposingOrDisposed)       // No point in adding views to a closed zone
                {
                    // If views are left around and the window is reopened. We need to reuse the same zone so the data inside the zone 
                    // can be viewed. If views are left around when the window is closed the views will be orphaned because the zone will close.
                    if (!ReferenceEquals(views.Zone, view.Zone) && StringUtil.MatchText(views.Zone.Header.ObjectID, view.Zone.Header.ObjectID))
                    {
                        // If there are views left around reuse the same zone.
                        if (views.Count <= 0)
                        {
                            views = new ActiveZoneViews(view.Zone);
                            m_Views[view.Zone.Header.ObjectID] = views;
                        }
                        else
                        {
                            // Views still registered against a closed zone are not replaced; the
                            // new view is then added to the stale entry, and the mismatch
                            // assertion below fires.
                            DebugUtil.Assert(false, "found unexpected orphaned view records..., views could be corrupt");
                        }
                    }
                }

                DebugUtil.Assert(ReferenceEquals(view.Zone, views.Zone), "Attempted to add a view with mismatched zone instance");
                DebugUtil.Assert(!views.Contains(view), "Attempted to add a duplicate view to game record ");
                views.Add(view);
                DebugUtil.Assert(views.Contains(view), "exception view to have been appended to collection");
            }

            //*****************************************************************************
            public void Remove(IGameView view)
            //*****************************************************************************
            {
                DebugUtil.AssertNotNull(view); DebugUtil.AssertNotNull(view.Zone);

                ActiveZoneViews views = null;
                if (m_Views.TryGetValue(view.Zone.Header.ObjectID, out views))
                {
                    views.Remove(view);
                    // An empty entry is dropped, so a count of zero never stays in the map and a
                    // Find returning null means no views.
                    if (views.Count <= 0)
                        m_Views.Remove(view.Zone.Header.ObjectID);
                }
            }

            //*****************************************************************************
            public bool Contains(IGameView view)
            //*****************************************************************************
            {
                DebugUtil.AssertNotNull(view);

                // A view belonging to another game is never matched, even if its zone ObjectID
                // collides with a key here.
                if (view == null || !ReferenceEquals(view.Game, m_Game))
                    return false;

                DebugUtil.AssertNotNull(view.Zone);
                ActiveZoneViews views = null;
                return (m_Views.TryGetValue(view.Zone.Header.ObjectID, out views) && views.Contains(view));
            }

            #endregion
        }

        /// <summary>
        /// An ActiveZoneViews object associates a Zone with a collection of IGameViews (windows)
        /// A GameView can only have one Zone at a time.
        /// each GameView defines a mode of how the zone's data is presented.. ie. as a Window, Tab page, Modal page etc..
        /// </summary>
        public class ActiveZoneViews
        {
            #region Members

            private Zone m_Zone;
            private List<IGameView> m_Views;
            #endregion

            #region Construction

            //*****************************************************************************
            public ActiveZoneViews(Zone zone)
            //*****************************************************************************
            {
                DebugUtil.AssertNotNull(zone);
                m_Zone = zone;
                m_Views = new List<IGameView>();
            }

            #endregion

            #region Properties

            public Zone Zone
            {
                get
                {
                    return m_Zone;
                }
            }

            public int Count
            {
                get
                {
                    return m_Views.Count;
                }
            }


            #endregion

            #region Member Functions
            //*****************************************************************************
            public void Add(IGameView view)
            //*****************************************************************************
            {
                DebugUtil.AssertNotNull(view);
                DebugUtil.Assert(ReferenceEquals(view.Zone, m_Zone), "Attempted to add a view with mismatched zone instance");
                DebugUtil.Assert(!m_Views.Contains(view), "duplicated view being adding to list");
                m_Views.Add(view);
            }


            //*****************************************************************************
            public void Remove(IGameView view)
            //*****************************************************************************
            {
                DebugUtil.AssertNotNull(view);
                // The removal happens inside the assert argument, so it relies on DebugUtil.Assert
                // always evaluating its condition.
                DebugUtil.Assert(m_Views.Remove(view), "remove view from list failed unexpectedly!");
            }

            //*****************************************************************************
            public bool Contains(IGameView view)
            //*****************************************************************************
            {
                DebugUtil.AssertNotNull(view);
                return m_Views.Contains(view);
            }

            //*****************************************************************************
            public IGameView GetAt(int index)
            //*****************************************************************************
            {
                // This throws when index is outside 0..Count-1; callers check Count first.
                return m_Views[index];
            }
            //*****************************************************************************
            public IList<IGameView> GetAll()
            //*****************************************************************************
            {
                // It returns a copy, so callers can close views while iterating without changing
                // this list.
                return new List<IGameView>(m_Views);
            }

            #endregion
        }
        #endregion
    }
    #endregion
}
