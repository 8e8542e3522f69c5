using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters;
using System.Runtime.Serialization.Formatters.Binary;

using TORRILOR;
using TORRILOR.Service;
using TORRILOR.Game;
using TORRILOR.Game.Poker;
using TORRILOR.View;
using TORRILOR.Lobby;
using TORRILOR.Lobby.Filters;
using TORRILOR.IO;
using TORRILOR.Util;
using TORRILOR.Game.Common;

using PokerClient.UI.LobbyViews;

namespace PokerClient.UI.Filters
{
    /// <summary>
    /// This filter has a number of subsections, see the filter diagram for
    /// more details.
    /// </summary>
    [Serializable]
    public class MainLobbyFilter : GameFilterPart
    {
        #region protected data
        /// <summary>
        /// Any change to the serialized shape of this filter must bump this value, because
        /// LoadFilter throws away a saved filter whose version differs from a freshly built one.
        /// </summary>
        private const int LATEST_VERSION = 7;

        private string m_Name;
        private int m_SerializationVersion = LATEST_VERSION;
        private bool m_AutoRefresh = true;
        private string m_DataViewStorageKey;
        /// <summary>
        /// Flat list of every ring game filter under every currency, filled once in AddChildren. It
        /// is not rebuilt on deserialization, so it must be serialized with the rest of the filter.
        /// </summary>
        protected List<RingGameFilter> m_RingGameFilters;

        //  -Currency filters (the top level)  
        //  -Game types (NLHE, PLO, ...)
        //   -Table filters (including max seats, empty seats, hide full tables, ...)        
        //    -Stake filters... this is a special one, in the non-advanced MainFilter, it is 
        //                      just a field that floats around based on what stakes are found 
        //                      in relation to the currency.  However if any tables are found, then
        //                      it's the advanced filter that governs
        //     -Advanced filters      
        //        
        //  -OTHER
        //   -Show Private Games
        //   -Show My Games
        //   -Hide Full Tables
        //     

        //top level stuff
// ReSharper disable InconsistentNaming
        protected GameFilterPart m_Currency;

        //second level
        protected GameFilterPart m_Games;
        protected GameFilterPart m_Views;
        protected GameFilterPart m_GameTypes;

        //third level
        //We duplicate these here such that binding to a hierarchical view can easily be constructed.
        //ie. ActiveFormat tells us the currently active format, and then we can use .Children to get
        //the types and .Stakes to get the stakes
        protected GameFilterPart m_Limits;
        protected GameFilterPart m_StakeRange;
        protected BaseAdvancedGameFilter m_Advanced;
        protected GameFilterPart m_Other;

        protected GameFilterPart m_ActiveView;
        protected GameFilterPart m_ActiveGameType;
        
// ReSharper restore InconsistentNaming

        #endregion

        #region construction

        public MainLobbyFilter(string name)
        {
            m_Name = name;

            //add currency filter
            m_Currency = new RealAndPlayCurrencyFilter();
            // The currency level must always have an enabled child, since HandleFilterChange
            // returns false when none is found.
            AddChild(m_Currency).IsEnabled = true;

            //create data structure that can be used for auto-refresh thresholding by the lobby
            m_RingGameFilters = new List<RingGameFilter>();

            //add all children based of currently applied restrictions
            AddChildren();

            //make sure this gets called when currency is changed
            Currency.OnChanged += (filter) => { HandleFilterChange(); };

            //gets the current filters but makes sure to only include filters based on the filter restrictions    
            HandleFilterChange();

            // Deserialization does not run this constructor, so OnDeserialized repeats this
            // subscription and the currency handler.
            GameLobby lobby = ServiceLocator.Get<GameLobby>();
            lobby.LoggedInChanged += Lobby_LoggedInChanged;
        }

        /// <summary>
        /// Runs after the binary formatter restores the object graph. Anything that is not
        /// serialized, such as event subscriptions and the lobby game lists, has to be rebuilt
        /// here.
        /// </summary>
        [OnDeserialized]
        internal void OnDeserialized(StreamingContext context)
        {
            //this guarantees the lists in the LobbyGameFilter parts are setup (which are
            //never serialized).
            foreach (var child in Currency)
            {
                // Each currency node is expected to hold its LobbyGameFilter as its first child,
                // matching the order used in AddChildren.
                var lobbyPart = child.GetChildAt(0) as LobbyGameFilter;
                if (lobbyPart != null)
                {
                    lobbyPart.SetGameListName((CurrencyCode) child.Value);
                }
            }

            //make sure this gets called when currency is changed
            Currency.OnChanged += (filter) => { HandleFilterChange(); };

            //listen for login changed
            GameLobby lobby = ServiceLocator.Get<GameLobby>();
            lobby.LoggedInChanged += Lobby_LoggedInChanged;
        }
        #endregion

        #region methods

        void Lobby_LoggedInChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Adds one LobbyGameFilter per currency and collects its ring game filters. It is virtual
        /// so subclasses can build a different tree, but each currency's lobby filter must stay at
        /// index 0.
        /// </summary>
        protected virtual void AddChildren()
        {
            //add lobby
            foreach (var curr in Currency)
            {
                GameFilterPart part = new LobbyGameFilter((CurrencyFilter)Currency, (CurrencyCode)curr.Value);  
                m_RingGameFilters.AddRange(((LobbyGameFilter) part).RingGameFilters);
                curr.AddChild(part);
                part.IsEnabled = true;
            }
        }

        public void EnableFirstGame()
        {
            //really don't like doing hard stuff like this, but will leave that
            //as is for now as I need a solution nonwithstanding
            if (Games.FindFirstEnabledChild() == null && Games.ChildrenCount > 0)
            {
                // Used when nothing is enabled, for example after LoadFilter disables every lobby
                // child apart from the first.
                Games.GetChildAt(0).IsEnabled = true;
            }
        }

        /// <summary>
        /// The node the tree builds under the enabled currency for the view named <paramref name="view"/>
        /// of the skin game named <paramref name="game"/> (its RingGameFilter, TournamentFilter...), or null.
        /// </summary>
        public LobbyGameFilterPart FindViewFilter(string game, string view)
        {
            GameFilterPart gamePart = Games != null ? Games.FindChild(game) : null;
            return gamePart != null ? (LobbyGameFilterPart)gamePart.Find(part => ((LobbyGameFilterPart)part).Name == view) : null;
        }


        //this call updates all filter properties based on the state of enabled flags on all the filters.  This method is
        //only should be called externally AFTER state for filter classes have been restored.
        protected bool HandleFilterChange()
        {
            // Walks down the tree: currency, then games, then view, then game type, then its four
            // parts. It returns false only when the tree does not have the expected shape, which
            // LoadFilter treats as corruption.
            GameFilterPart currFilter = Currency.FindFirstEnabledChild();
            DebugUtil.AssertNotNull(currFilter);
            if(currFilter == null)
            {
                return false;
            }

            if(currFilter.ChildrenCount < 1)
            {
                return false;
            }

            Games = currFilter.GetChildAt(0);

            // With no game selected, every lower level is cleared so bindings do not show parts
            // from a previous selection.
            if (Games.FindFirstEnabledChild() == null)
            {
                Views = null;
                ActiveView = null;
                GameTypes = null;
                ActiveGameType = null;

                Limits = null;
                StakeRange = null;
                Other = null;
                Advanced = null;
            }
            else
            {
                currFilter = Games.FindFirstEnabledChild();
                DebugUtil.AssertNotNull(currFilter);
                if(currFilter == null)
                {
                    return false;
                }

                Views = currFilter;

                //if no children, then change value now
                if (Views.ChildrenCount == 0 && !(Views.Value is string))
                {
                    ActiveView = Views;
                    return true;
                }

                if (Views.FindFirstEnabledChild() == null && Views.ChildrenCount > 0)
                {
                    // Enabling a child is expected to raise a change that calls this method again,
                    // which is why it returns early here instead of going on.
                    Views.GetChildAt(0).IsEnabled = true;
                    return true;  //when we have to select a default child, just exit out
                }
                else
                {
                    ActiveView = Views.FindFirstEnabledChild();
                    DebugUtil.AssertNotNull(ActiveView);
                    if(ActiveView == null)
                    {
                        return false;
                    }

                    //this is a trick to not have to change the lobby at all, we just rebind the
                    //datagrid to a new source
                    m_AutoRefresh = ActiveView.Value != null && (ActiveView.Value is GridLobbyView);

                    if (ActiveView.ChildrenCount == 0)
                    {
                        return true;
                    }

                    GameTypes = ActiveView.GetChildAt(0);
                    if (GameTypes.FindFirstEnabledChild() == null && GameTypes.ChildrenCount > 0)
                    {
                        GameTypes.GetChildAt(0).IsEnabled = true;
                        return true;  //when we have to select a default child, just exit out
                    }
                    else
                    {
                        ActiveGameType = GameTypes.FindFirstEnabledChild();
                        DebugUtil.AssertNotNull(ActiveGameType);
                        if(ActiveGameType == null)
                        {
                            return false;
                        }

                        // A game type must have at least four children in a fixed order: limits,
                        // stake range, other and advanced. A shorter list is rejected.
                        DebugUtil.Assert(ActiveGameType.ChildrenCount >= 4, "expected more children in filter part");
                        if(ActiveGameType.ChildrenCount < 4)
                        {
                            return false;
                        }

                        Limits = ActiveGameType.GetChildAt(0);
                        StakeRange = ActiveGameType.GetChildAt(1);
                        Other = ActiveGameType.GetChildAt(2);
                        // Advanced becomes null if the fourth child is not a
                        // BaseAdvancedGameFilter.
                        Advanced = ActiveGameType.GetChildAt(3) as BaseAdvancedGameFilter;
                    }
                }
            }

            return true; 
        }


        /// <summary>
        /// Note: this code will only work when the filter part is passed to
        /// a LobbyView
        /// </summary>
        /// <param name="query"></param>
        /// <param name="clause"></param>
        public override void GetLobbyQuery(out string query, out string clause)
        {            
            query = String.Empty;
            clause = String.Empty;
            // Descends through the first enabled child at each level and stops at the first level
            // that produces a non-empty query. If no level yields one, query and clause stay
            // empty.
            for (GameFilterPart ActiveFilter = FindFirstEnabledChild(); ActiveFilter != null && String.IsNullOrEmpty(query); ActiveFilter = ActiveFilter.FindFirstEnabledChild())
            {
                ActiveFilter.GetLobbyQuery(out query, out clause);
            }
        }

        #endregion

        #region static methods

        /// <summary>
        /// Returns the saved filter only if it matches the structure of defaultVal; otherwise it
        /// returns defaultVal. Any load error is logged and treated as "no saved filter".
        /// </summary>
        public static MainLobbyFilter LoadFilter(MainLobbyFilter defaultVal)
        {
            DebugUtil.AssertNotNull(defaultVal);
            MainLobbyFilter filter = defaultVal;

            using (IStorageProvider storage = StorageProviderFactory.Instance.Create("Filter" + defaultVal.Name))
            {
                try
                {
                    using (Stream stream = storage.Open())
                    {
                        if(stream.Length > 0)
                        {
                            BinaryFormatter formatter = new BinaryFormatter();

                            // Simple assembly names let a filter saved by one build of the
                            // assembly still load under another build.
                            formatter.AssemblyFormat = FormatterAssemblyStyle.Simple;

                            MainLobbyFilter tempFilter = formatter.Deserialize(stream) as MainLobbyFilter;
                            if (tempFilter != null)
                            {
                                filter = tempFilter;
                            }
                        }
                    }
                }
                catch(Exception e)
                {
                    Log.Error(e, "Failed to load filter");
                }
            }

            // Flattens the tree to six levels, listing each node before its children. Comparing
            // only the node counts catches most changes to the tree's shape between builds.
            TORRILOR.Util.Func<GameFilterPart, GameFilterPart[]> getAllChildren = delegate(GameFilterPart root)
            {
                return root.SelectMany(f => (new GameFilterPart[] {f}).Concat(f))
                      .SelectMany(f => (new GameFilterPart[] { f }).Concat(f))
                      .SelectMany(f => (new GameFilterPart[] { f }).Concat(f))
                      .SelectMany(f => (new GameFilterPart[] { f }).Concat(f))
                      .SelectMany(f => (new GameFilterPart[] { f }).Concat(f))
                      .SelectMany(f => (new GameFilterPart[] { f }).Concat(f)).ToArray();
            };

            GameFilterPart[] savedFilters = getAllChildren(filter);
            GameFilterPart[] defaultFilters = getAllChildren(defaultVal);

            //make sure version is same
            if (filter.m_SerializationVersion != defaultVal.m_SerializationVersion || savedFilters.Length != defaultFilters.Length)
            {
                // A different version or node count means the saved tree cannot be trusted, so the
                // defaults are used.
                filter = defaultVal;
            }
            else
            {
                //now make sure the definitions are the same
                if (filter.Currency.GetType() != defaultVal.Currency.GetType() || filter.Currency.ChildrenCount != defaultVal.Currency.ChildrenCount)
                {
                    filter = defaultVal;
                }
                else
                {
                    for (int c = 0; c < filter.Currency.ChildrenCount; c++)
                    {
                        GameFilterPart currencyPart = filter.Currency.GetChildAt(c);
                        GameFilterPart defValCurrencyPart = defaultVal.Currency.GetChildAt(c);

                        // Currencies are matched by position, so a reordered currency list is also
                        // treated as a mismatch.
                        if (!currencyPart.Value.Equals(defValCurrencyPart.Value))
                        {
                            filter = defaultVal;
                            break;
                        }
                    }
                }

                //if checks passed, then make sure enabled filter corresponds to the first currency
                GameFilterPart firstVal = filter.Currency.FindFirstEnabledChild();
                if(firstVal != null && firstVal.ChildrenCount > 0)
                {
                    //now select the first lobby filter
                    GameFilterPart lobbyFilter = firstVal.GetChildAt(0);
                    if (lobbyFilter != null && lobbyFilter.ChildrenCount > 0)
                    {
                        //disable siblings of games
                        lobbyFilter.SetChildrenEnabled(false);

                        GameFilterPart gamesFilter = lobbyFilter.GetChildAt(0);
                        gamesFilter.IsEnabled = true;
                    }
                }
            }

            // Event hookups are not serialized, so they must be restored before HandleFilterChange
            // raises any notifications.
            filter.HookupChangeNotificationEvents();

            // Flat out badly corrupted filter...
            if (!filter.HandleFilterChange())
            {
                filter = defaultVal;
            }

            return filter;
        }

        public void SaveFilter()
        {
            DebugUtil.AssertNotNullOrEmpty(Name);
            using(IStorageProvider storage = StorageProviderFactory.Instance.Create("Filter" + Name))
            {
                try
                {
                    // Property changed subscribers are removed before serializing, so listeners
                    // from the UI are not written into the stream.
                    ClearPropertyChangedDelegates();

                    BinaryFormatter formatter = new BinaryFormatter();
                    using (Stream stream = storage.Create())
                    {
                        // The key "Filter" plus Name must match the one used in LoadFilter,
                        // otherwise saved state is never found.
                        formatter.Serialize(stream, this);
                    }
                }
                catch (Exception e)
                {
                    Log.Error(e, "Failed to save filter");
                }
            }
        }

        #endregion

        #region properties

        public override bool AutoRefresh
        {
            get { return m_AutoRefresh; }
        }

        public string Name
        {
            get { return m_Name; }
        }

        public GameFilterPart Currency
        {
            get { return m_Currency; }
        }

        public GameFilterPart Games
        {
            get { return m_Games; }
            protected set
            {
                // Notifications fire only when the reference changes; an equal but different
                // instance still counts as a change.
                if(!ReferenceEquals(value, m_Games))
                {
                    m_Games = value;
                    RaisePropertyChanged("Games");
                }
            }
        }

        public GameFilterPart Views
        {
            get { return m_Views; }
            protected set
            {
                if (!ReferenceEquals(value, m_Views))
                {
                    m_Views = value;
                    RaisePropertyChanged("Views");
                }
            }
        }

        public GameFilterPart GameTypes
        {
            get { return m_GameTypes; }
            protected set
            {
                if (!ReferenceEquals(value, m_GameTypes))
                {
                    m_GameTypes = value;
                    RaisePropertyChanged("GameTypes");
                }
            }
        }

        public GameFilterPart Limits
        {
            get { return m_Limits; }
            protected set
            {
                if(!ReferenceEquals(value, m_Limits))
                {
                    m_Limits = value;
                    RaisePropertyChanged("Limits");
                }
            }
        }

        public GameFilterPart StakeRange
        {
            get { return m_StakeRange; }
            set
            {
                if(!ReferenceEquals(value, m_StakeRange))
                {
                    m_StakeRange = value;
                    RaisePropertyChanged("StakeRange");
                }
            }
        }

        public GameFilterPart Other
        {
            get { return m_Other; }
            set
            {
                if (!ReferenceEquals(value, m_Other))
                {
                    m_Other = value;
                    RaisePropertyChanged("Other");
                }
            }
        }

        public BaseAdvancedGameFilter Advanced
        {
            get { return m_Advanced; }
            set
            {
                if (!ReferenceEquals(value, m_Advanced))
                {
                    m_Advanced = value;
                    RaisePropertyChanged("Advanced");
                }
            }
        }

        public GameFilterPart ActiveView
        {
            get { return m_ActiveView; }
            internal set
            {
                if(!ReferenceEquals(value, m_ActiveView))
                {
                    m_ActiveView = value; 
                    RaisePropertyChanged("ActiveView");
                }
            }
        }

        public GameFilterPart ActiveGameType
        {
            get { return m_ActiveGameType; }
            private set
            {
                if (!ReferenceEquals(value, m_ActiveGameType))
                {
                    m_ActiveGameType = value;
                    RaisePropertyChanged("ActiveGameType");
                }
            }
        }

        public string DataViewStorageKey
        {
            get { return m_DataViewStorageKey; }
            protected set { RaisePropertyIFChanged(ref m_DataViewStorageKey, value, "DataViewStorageKey"); }
        }

        public List<RingGameFilter> RingGameFilters
        {
            get { return m_RingGameFilters; }
        }
        #endregion
    }
}
