using System;
using System.Collections.Generic;
using System.Linq;
using TORRILOR.Lobby;
using TORRILOR.Lobby.Filters;
using TORRILOR.Game;
using TORRILOR.Game.Common;
using TORRILOR.Model;
using TORRILOR.Util;
using TORRILOR.Service;
using TORRILOR.Localization;
using TORRILOR.Skinning;
using TORRILOR.Game.Poker;
using System.Runtime.Serialization;
using PokerClient.UI.LobbyViews;
using System.Windows;


namespace PokerClient.UI.Filters
{
    /// <summary>
    /// Root of the lobby filter tree: one child per game in the skin's game list, each holding its
    /// views and their ring, tournament or sit-and-go filters.
    /// </summary>
    [Serializable]
    public class LobbyGameFilter: GameFilterPart
    {
        string m_GameListName;
        protected GameFilterPart m_Views;
        CurrencyFilter m_CurrencyFilter;
        List<RingGameFilter> m_RingGameFilters;

        /// <summary>
        /// The currency picks which skin game list is built; only the first game starts enabled.
        /// </summary>
        public LobbyGameFilter(CurrencyFilter currencyFilter, CurrencyCode currency)
        {
            m_CurrencyFilter = currencyFilter;
            SetGameListName(currency);
            m_RingGameFilters = new List<RingGameFilter>();
            AddChildren();
            SetChildrenEnabled(false);
            GetChildAt(0).IsEnabled = true;

            // Visibility by country can only be settled after login, so the handler re-checks it
            // then.
            ServiceLocator.Get<GameLobby>().LoggedInChanged += new EventHandler(LobbyGameFilter_LoggedInChanged);
        }

        /// <summary>
        /// After loading a saved filter, the tree is rebuilt from the current skin and the saved
        /// enabled states and views are grafted onto it by name.
        /// </summary>
        [OnDeserialized]
        internal void OnDeserialized(StreamingContext context)
        {
            List<GameFilterPart> savedChildren = new List<GameFilterPart>();
            // remove the views in reverse order; 
            for (int i = ChildrenCount - 1; i >= 0; i--)
            {
                // store the game part chilren
                savedChildren.Add(GetChildAt(i));
                // Children are removed from the end so the remaining indices stay valid.
                RemoveChildAt(i);
            }

            // recreate the game lists
            AddChildren();

            // re-check the enabled request on each game part
            for (int i = ChildrenCount - 1; i >= 0; i--)
            {
                // get the game part
                LobbyGameFilterPart gamePart = GetChildAt(i) as LobbyGameFilterPart;

                // if valid
                if (gamePart != null)
                {
                    // find the old game part
                    GameFilterPart savedGamePart = savedChildren.Find(delegate(GameFilterPart savedGamePart1)
                                                                        {
                                                                            // Games are matched by Name, so a renamed game in
                                                                            // the skin loses its saved state and is disabled.
                                                                            return savedGamePart1 is LobbyGameFilterPart && ((LobbyGameFilterPart)savedGamePart1).Name.Equals(gamePart.Name);
                                                                        });

                    // if valid
                    if (savedGamePart != null)
                    {
                        // copy over the enabled value
                        gamePart.IsEnabled = savedGamePart.IsEnabled;

                        // now check the views for this game
                        // go to last first, works better
                        for (int j = gamePart.ChildrenCount - 1; j >= 0; j--)
                        {
                            // get the view part
                            LobbyGameFilterPart viewPart = gamePart.GetChildAt(j) as LobbyGameFilterPart;

                            // find the old view
                            GameFilterPart svedViewPart = savedGamePart.Find(delegate(GameFilterPart savedViewPart1)
                            {
                                // Views are matched by Name within the matched game; a view
                                // missing from the saved tree is disabled.
                                return savedViewPart1 is LobbyGameFilterPart && ((LobbyGameFilterPart)savedViewPart1).Name.Equals(viewPart.Name);
                            });

                            // if valid
                            if (svedViewPart != null)
                            {
                                // remove the game
                                gamePart.RemoveChildAt(j);
                                // use the text from the new version as some views show different information depending on P/M or RIP
                                svedViewPart.Text = viewPart.Text;
                                // the currency filter is not saved with the view
                                if (svedViewPart is RingGameFilter) ((RingGameFilter)svedViewPart).CurrencyFilter = m_CurrencyFilter;
                                if (svedViewPart is TournamentFilter) ((TournamentFilter)svedViewPart).CurrencyFilter = m_CurrencyFilter;
                                // see if it's a web lobby view
                                if (svedViewPart.Value is WebLobbyView)
                                {
                                    // cheat and copy over the new value which is a complete web lobby view
                                    // this takes care of the new location setting without having to save the old value
                                    svedViewPart.Value = viewPart.Value;
                                }
                                // see if it's any other view
                                else if (svedViewPart.Value is ILobbyView)
                                {
                                    // cheat and copy over the new parent game because it has the latest game
                                    // we don't know what views are stored so just assume it's an ILobbyView
                                    ((ILobbyView)(svedViewPart.Value)).ParentGame = ((ILobbyView)(viewPart.Value)).ParentGame;
                                    // the exception is the BasicLobbyView, which has features enabled and items
                                    if (svedViewPart.Value is BasicLobbyView)
                                    {
                                        // cheat and copy over the entire object because the old one doesn't have the health items
                                        svedViewPart.Value = viewPart.Value;
                                    }
                                }
                                // put it back
                                gamePart.InsertChild(j, svedViewPart);
                            }
                            else
                            {
                                // A view that is new in the skin has no saved state and starts
                                // disabled.
                                viewPart.IsEnabled = false;
                            }
                        }
                    }
                    else
                    {
                        // A game that is new in the skin has no saved state and starts disabled.
                        gamePart.IsEnabled = false;
                    }
                }
            }

            // The deserializer does not run the constructor, so the login handler must be attached
            // here as well.
            ServiceLocator.Get<GameLobby>().LoggedInChanged += new EventHandler(LobbyGameFilter_LoggedInChanged);
        }

        /// <summary>
        /// Only this name decides between the play-money and real-money lists; later code compares
        /// against the same literal.
        /// </summary>
        internal void SetGameListName(CurrencyCode currency)
        {
            if ((CurrencyUtil.IsPlayMoney(currency)))
            {
                m_GameListName = "PlayMoneyGameList";
            }
            else
            {
                m_GameListName = "RealMoneyGameList";
            }
        }

        /// <summary>
        /// Updates each game's visibility from the country check after login, then unhooks itself
        /// so it runs once.
        /// </summary>
        void LobbyGameFilter_LoggedInChanged(object sender, EventArgs e)
        {
            // catch all errors that may occur here so the user doesn't see anything
            try
            {
                // get the game list
                SkinLobbyGameList list = Skin.Current.GetValue(m_GameListName, null) as SkinLobbyGameList;

                // check for failure
                if (list == null)
                {
                    // Without a skin list the handler stays attached and retries on the next login
                    // change.
                    return;
                }
                 
                GameLobby lobby = ServiceLocator.Get<GameLobby>();
                //go through all games
                foreach (SkinLobbyGame game in list.Games)
                {
                    // if feature code is default or site supports the feature for this game
                    if (game.Feature == FeatureCode.None || lobby.IsFeatureSupportedForSite(game.Feature))
                    {
                        // Now, go through all views
                        // We are controlling the visibility of the corresponding filterPart through the correspoding game visibility, since the former is not data-bound

                        LobbyGameFilterPart gamePart = null;

                        // A game with a single web view has its web lobby as its own value, so it
                        // is found by child type and text instead of by name.
                        if ((game.Views != null) && (game.Views.Count == 1) && (game.Views[0] != null))
                        {
                            if (game.Views[0] is SkinWebLobbyView)
                            {
                                gamePart = this.FindChildByChildTypeAndName(typeof(WebLobbyView), game.Text) as LobbyGameFilterPart;
                            }
                            else
                            {
                                gamePart = this.FindChild(game.Name) as LobbyGameFilterPart;
                            }

                            if (gamePart == null)
                            {
                                continue;
                            }
                        }
                        else
                        {
                            // Other games are found by the name given to them in AddChildren.
                            gamePart = this.FindChild(game.Name) as LobbyGameFilterPart;
                            if (gamePart == null)
                                continue; // should never happen
                        }

                        gamePart.Visibility = IPLocation.IsValid(game.ExcludeCountries, game.AllowCountries) ? Visibility.Visible : Visibility.Collapsed;
                    }
                }
                // A new delegate over the same method and target removes the earlier subscription.
                ServiceLocator.Get<GameLobby>().LoggedInChanged -= new EventHandler(LobbyGameFilter_LoggedInChanged);
            }
            catch (Exception ex)
            {
                // Errors are logged only, and the handler then stays subscribed.
                Log.Error(ex);
            }
        }

        // The enabled state of the list is saved as a list of filter values that are enabled, so this function recurses and
        // enables/disables children according to what's in the saved filter parts.
        private void SetEnabledChildren(GameFilterPart part, GameFilterPart savedPart)
        {
            // Children are matched to saved ones by Value; an unmatched child is disabled.
            for (int i = part.ChildrenCount - 1; i >= 0; i--)
            {
                GameFilterPart childPart = part.GetChildAt(i);
                GameFilterPart savedChildPart = savedPart.Find(delegate(GameFilterPart savedChildPart1)
                {
                    return savedChildPart1 != null && savedChildPart1.Value.Equals(childPart.Value);
                });

                // change the enabled state
                childPart.IsEnabled = savedChildPart != null ? savedChildPart.IsEnabled : false;

                if (childPart.ChildrenCount > 0)
                {
                    // When no saved child matched, savedChildPart is null here and is passed down
                    // as is.
                    SetEnabledChildren(childPart, savedChildPart);
                }
            }
        }

        /// <summary>
        /// Builds one game part per skin game whose feature the site supports, with children per
        /// supported view.
        /// </summary>
        void AddChildren()
        {
            // get the game list
            SkinLobbyGameList list = Skin.Current.GetValue(m_GameListName, null) as SkinLobbyGameList;

            // in case the list was not set in the skin or has no games use the default
            if (list == null || list.Games.Count == 0)
            {
                // Falls back to the default list when the currency's list is absent or empty.
                list = Skin.Current.GetValue("DefaultGameList", null) as SkinLobbyGameList;
            }
            DebugUtil.AssertNotNull(list, "The lobby game list was not found in the skin.");

            //go through all games
            GameLobby lobby = ServiceLocator.Get<GameLobby>();
            
            foreach (SkinLobbyGame game in list.Games)
            {
                // if feature code is default or site supports the feature for this game
                if (game.Feature == FeatureCode.None || lobby.IsFeatureSupportedForSite(game.Feature))
                {
                    // now, go through all views

                    // We are controlling the visibility of the corresponding filterPart through the correspoding game visibility, since the former is not data-bound
                                
                    Visibility vis = IPLocation.IsValid(game.ExcludeCountries, game.AllowCountries) ? Visibility.Visible : Visibility.Collapsed;

                    // Game text is shown as a formatted game name unless it names a TranslationId,
                    // in which case that translation is used.
                    TranslatedText gameText = new TranslatedText(TranslationId.GameName, new object[] { game.Text });
                    // Enum.IsDefined is case-sensitive, so text must match the TranslationId
                    // member exactly.
                    if (Enum.IsDefined(typeof(TranslationId), game.Text))
                    {
                        gameText = new TranslatedText((TranslationId)Enum.Parse(typeof(TranslationId), game.Text));
                    }

                    GameFilterPart gamePart = new LobbyGameFilterPart(game.Name, gameText, game.Name, game.IconPath, game.SelectedIconPath, vis);
                    foreach (SkinLobbyView view in game.Views)
                    {
                        // if feature code is default or site supports the feature for this view
                        if (view.Feature == FeatureCode.None || lobby.IsFeatureSupportedForSite(view.Feature))
                        {
                            TranslatedText viewText = new TranslatedText(TranslationId.GameName, new object[] { view.Text });
                            if (Enum.IsDefined(typeof(TranslationId), view.Text))
                            {
                                viewText = new TranslatedText((TranslationId)Enum.Parse(typeof(TranslationId), view.Text));
                            }

                            if (view is SkinWebLobbyView)
                            {
                                // A game whose only view is a web view holds the web lobby
                                // directly instead of a child, which LoggedInChanged relies on.
                                if (game.Views.Count == 1)
                                {
                                    gamePart.Value = new WebLobbyView(((SkinWebLobbyView)game.Views[0]).Link, game.Name);
                                }
                                else
                                {
                                    gamePart.AddChild(new LobbyGameFilterPart(view.Name, viewText, new WebLobbyView(((SkinWebLobbyView)view).Link, game.Name)));
                                }
                            }
                            else if (view is SkinGridLobbyView)
                            {
                                SkinGridLobbyView gridGame = (SkinGridLobbyView)view;
                                switch (gridGame.Type)
                                {
                                    case SkinGridLobbyView.SkinGridLobbyViewType.PokerRingGame:
                                        RingGameFilter ring_filter = new RingGameFilter(gridGame.Name, viewText, new RingGameLobbyView(game.Name));
                                        // Ring filters are kept in a separate list for
                                        // RingGameFilters.
                                        m_RingGameFilters.Add(ring_filter);
                                        gamePart.AddChild(AddPokerRingGameChildren(ring_filter));
                                        break;
                                    case SkinGridLobbyView.SkinGridLobbyViewType.PokerTournament:
                                        // Play-money lists get the filter that keeps only VPP
                                        // tournaments.
                                        if (m_GameListName == "PlayMoneyGameList")
                                        {
                                            gamePart.AddChild(AddPokerTournamentChildren(new PlayMoneyTournamentFilter(gridGame.Name, viewText, new TournamentLobbyView(game.Name))));
                                            break;
                                        }
                                        gamePart.AddChild(AddPokerTournamentChildren(new TournamentFilter(gridGame.Name, viewText, new TournamentLobbyView(game.Name))));
                                        break;
                                    case SkinGridLobbyView.SkinGridLobbyViewType.PokerSitAndGo:
                                        if (m_GameListName == "PlayMoneyGameList")
                                        {
                                            gamePart.AddChild(AddPokerSitAndGoChildren(new PlayMoneyTournamentFilter(gridGame.Name, viewText, new SitAndGoLobbyView(game.Name))));
                                            break;
                                        }
                                        gamePart.AddChild(AddPokerSitAndGoChildren(new TournamentFilter(gridGame.Name, viewText, new SitAndGoLobbyView(game.Name))));
                                        break;
                                    default:
                                        break;
                                }
                            }
                            else if (view is SkinBasicLobbyView)
                            {
                                SkinBasicLobbyView basicGame = (SkinBasicLobbyView)view;
                                gamePart.AddChild(new LobbyGameFilterPart(view.Name, viewText, new BasicLobbyView(game.Name, basicGame.Items)));
                            }
                        }
                    }

                    // With several views only the first built child starts enabled, if any was
                    // built.
                    if (game.Views.Count > 1 && gamePart.ChildrenCount > 0)
                    {
                        gamePart.SetChildrenEnabled(false);
                        gamePart.GetChildAt(0).IsEnabled = true;
                    }

                    AddChild(gamePart);
                }
            }
        }
        
        /// <summary>
        /// Gives every game type a limit, stake, full-table and advanced filter, and shares the
        /// lobby's currency filter.
        /// </summary>
        GameFilterPart AddPokerRingGameChildren(RingGameFilter ringGamePart)
        {
            //Select game description (Omaha, Holdem, etc)
            GameFilterPart gameTypePart = new GameTypeFilter();
            ringGamePart.AddChild(gameTypePart);
            gameTypePart.IsEnabled = true;

            // for each game select game type (Cap, Limit, Spread
            foreach (GameFilterPart part in gameTypePart)
            {
                // allow multiple check
                part.AllowMultiChildEnable = true;

                // add each limit type
                GameFilterPart limitTypePart = part.AddChild(new LimitTypeFilter());
                // Holdem starts with only fixed limit enabled.
                if (part.Value.Equals(PokerGameType.TexasHoldem))
                {
                    limitTypePart.FindChild(PokerLimitType.NoLimit).IsEnabled = false;
                    limitTypePart.FindChild(PokerLimitType.PotLimit).IsEnabled = false;
                    limitTypePart.FindChild(PokerLimitType.FixedLimit).IsEnabled = true;
                }

                // add stake necessary with multi enabled value
                part.AddChild(new StakeRangeFilter());
                // add the full tables only part
                part.AddChild(new FullTableFilter());

                // add the advanced filter part
                GameFilterPart advancedPart = part.AddChild(new AdvancedRingGameFilter());
                // this disabled the part by default
                advancedPart.IsEnabled = false;
            }

            // set the currency filter
            ringGamePart.CurrencyFilter = m_CurrencyFilter;

            // return the root part
            return ringGamePart;
        }

        /// <summary>
        /// Gives every tournament category a limit, stake, completed/running and advanced filter,
        /// with the shared currency filter.
        /// </summary>
        GameFilterPart AddPokerTournamentChildren(TournamentFilter tournamentPart)
        {
            //Select game description (Omaha, Holdem, etc)
            GameFilterPart tournyGameTypePart = new TournyCategoryFilter();
            tournamentPart.AddChild(tournyGameTypePart);
            tournyGameTypePart.IsEnabled = true;

            // for each game select game type (Cap, Limit, Spread
            foreach (GameFilterPart tournyPart in tournyGameTypePart)
            {
                // allow multiple check
                tournyPart.AllowMultiChildEnable = true;
                tournyPart.AddChild(new LimitTypeFilter());
                // add stake necessary with multi enabled value
                tournyPart.AddChild(new StakeRangeFilter());
                tournyPart.AddChild(new CompletedRunningFilter());
                // add the advanced filter part
                GameFilterPart advancedPart = tournyPart.AddChild(new AdvancedTournamentFilter());
                // this disabled the part by default
                advancedPart.IsEnabled = false;
            }

            tournamentPart.CurrencyFilter = m_CurrencyFilter;

            // return the root part
            return tournamentPart;
        }

        /// <summary>
        /// Same structure as tournaments, but over sit-and-go categories.
        /// </summary>
        GameFilterPart AddPokerSitAndGoChildren(TournamentFilter sitAndGoPart)
        {
            //Select game description (Omaha, Holdem, etc)
            GameFilterPart tournyGameTypePart = new SitnGoTournyCategoryFilter();
            sitAndGoPart.AddChild(tournyGameTypePart);
            tournyGameTypePart.IsEnabled = true;

            // for each game select game type (Cap, Limit, Spread
            foreach (GameFilterPart tournyPart in tournyGameTypePart)
            {
                // allow multiple check
                tournyPart.AllowMultiChildEnable = true;
                tournyPart.AddChild(new LimitTypeFilter());
                // add stake necessary with multi enabled value
                tournyPart.AddChild(new StakeRangeFilter());
                tournyPart.AddChild(new CompletedRunningFilter());
                // add the advanced filter part
                GameFilterPart advancedPart = tournyPart.AddChild(new AdvancedTournamentFilter());
                // this disabled the part by default
                advancedPart.IsEnabled = false;
            }

            sitAndGoPart.CurrencyFilter = m_CurrencyFilter;

            // return the root part
            return sitAndGoPart;
        }

        public List<RingGameFilter> RingGameFilters
        {
            get
            {
                return this.m_RingGameFilters;
            }
        }
    }

    /// <summary>
    /// A named filter node for a game or view, carrying its icons and a visibility that raises
    /// change notification.
    /// </summary>
    [Serializable]
    public class LobbyGameFilterPart : GameFilterPart
    {
        string m_Name;
        string m_IconPath;
        string m_SelectedIconPath;
        Visibility m_Visibility;

        public LobbyGameFilterPart(string name, TranslatedText text, object value)
            : this(name, text, value, string.Empty, string.Empty)
        {
        }

        public LobbyGameFilterPart(string name, TranslatedText text, object value, string iconPath, string selectedIconPath)
            : base(text, value)
        {
            m_Name = name;
            m_IconPath = iconPath;
            m_SelectedIconPath = selectedIconPath;
        }
        public LobbyGameFilterPart(string name, TranslatedText text, object value, string iconPath, string selectedIconPath, Visibility visibility) 
            : this(name, text, value, iconPath, selectedIconPath)
        {
            // Visibility left unset by the shorter constructors stays at its default value,
            // Visible.
            m_Visibility = visibility;
        }

        public string Name 
        { 
            get { return m_Name; }  
        }

        public string IconPath
        {
            get { return m_IconPath; }
        }

        public string SelectedIconPath
        {
            get { return m_SelectedIconPath; }
        }

        public Visibility Visibility
        {
            get
            {
                return this.m_Visibility;
            }
            set
            {
                this.RaisePropertyIFChanged<Visibility>(ref this.m_Visibility, value, "Visibility");
            }
        }
    }
}
