namespace PokerClient.UI.Windows
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Windows;
    using System.Windows.Controls;

    using TORRILOR.Game;
    using TORRILOR.Game.Common;
    using TORRILOR.Lobby;
    using TORRILOR.Service;
    using TORRILOR.Skinning;
    using TORRILOR.Util;
    using TORRILOR.View;
    using TORRILOR.Web;

    using CommonUI.Controls;
    using CommonUI.Windows;

    using PokerClient.Services;
    using PokerClient.UI.Dialogs.Content;
    using PokerClient.UI.Filters;
    using PokerClient.UI.LobbyViews;
    using PokerClient.Util;

    /// <summary>
    /// The client's main window after the splash: the skin's menu, one tab for each lobby view of the
    /// skin's game list, the player's balance, and the commands every window of the client handles.
    /// </summary>
    public partial class MainLobbyWindow : BaseWindow
    {
        #region Fields

        private const string FILTER_NAME = "MainLobby";

        private readonly DefaultCommandHandlers m_Handlers;
        private readonly Size m_DefaultSize;
        private MainLobbyFilter m_Filter;
        private OfferSeatContent m_OfferSeat;
        private DateTime m_LoginTime;
        private bool m_CheckBalanceOnLogin;
        private bool m_ExitConfirmed;

        #endregion

        #region Constructor

        /// <summary>
        /// Builds the menu, the filter and the lobby views from the current skin.
        /// </summary>
        public MainLobbyWindow()
        {
            m_Handlers = new DefaultCommandHandlers(this);
            WindowType = WindowType.LobbyWindow;
            InitializeComponent();
            foreach (var binding in m_Handlers)
            {
                CommandBindings.Add(binding);
            }

            // The lobby's browser windows belong to this window, as the splash's belonged to the splash.
            ServiceLocator.Register<IWebBrowserService>(new InternalWebBrowserService(this));
            // Its dialogs too: otherwise the splash's service answers for both interfaces and shows them through the closed splash.
            DefaultDialogServices dialogServices = new DefaultDialogServices(this);
            ServiceLocator.Register<IDefaultDialogServices>(dialogServices);
            ServiceLocator.Register<IDialogServices>(dialogServices);

            m_DefaultSize = new Size(Width, Height);
            Title = Skin.Current.ApplicationTitle;

            foreach (Control item in MenuHelper.BuildMenuItems(Skin.Current.GetValue("MainLobbyMenu", null) as SkinMenu, this))
            {
                mainMenu.Items.Add(item);
            }

            SetFilter(MainLobbyFilter.LoadFilter(new MainLobbyFilter(FILTER_NAME)));
            // The user's filter is saved as the lobby closes, for the next start to load.
            Closed += (sender, e) => m_Filter.SaveFilter();
            BuildViews();

            // Seats offered from the wait lists are listed in one modeless dialog.
            ServiceLocator.Get<SeatReservationManager>().SeatOffered += OnSeatOffered;
            Closed += (sender, e) => ServiceLocator.Get<SeatReservationManager>().SeatOffered -= OnSeatOffered;

            // The inactivity timeout asks whether the player is still there (LogoutMessageContent).
            UserInactivityHelper.InactivityEvent += OnInactivity;
            Closed += (sender, e) => UserInactivityHelper.InactivityEvent -= OnInactivity;

            // A login, here or before the window opened, starts the login messages.
            Lobby.LoggedInChanged += OnLoggedInChanged;
            Closed += (sender, e) => Lobby.LoggedInChanged -= OnLoggedInChanged;

            Loaded += (sender, e) =>
            {
                UserInactivityHelper.Start();
                if (Lobby.IsLoggedIn)
                {
                    OnLoggedIn();
                }
                else if (ServiceLocator.Get<GameOptionsManager>().Default.User.AutoLogin)
                {
                    // The login dialog logs in by itself as it opens; it opens once the splash has closed.
                    EventHelper.RaiseAsync(new UIAction(() => PokerApplicationCommands.Login.Execute(null, this)));
                }
            };
        }

        #endregion

        #region Properties

        /// <summary>
        /// The quick balance (won/lost) window opened from the lobby, or null; the window clears it when it closes.
        /// </summary>
        public Window QuickBalanceWindowWinLost { get; set; }

        private static GameLobby Lobby
        {
            get { return ServiceLocator.Get<GameLobby>(); }
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Selects the first grid view of the given type.
        /// </summary>
        public void SetNewView(SkinGridLobbyView.SkinGridLobbyViewType type)
        {
            SelectTab(tab => tab.Tag is SkinGridLobbyView && ((SkinGridLobbyView)tab.Tag).Type == type);
        }

        /// <summary>
        /// Selects the view named <paramref name="view"/> of the skin game named <paramref name="provider"/>.
        /// </summary>
        public void SetNewView(string provider, string view)
        {
            SelectTab(tab => ((SkinLobbyView)tab.Tag).Name == view && ViewOf(tab).ParentGame == provider);
        }

        /// <summary>
        /// Asks the lobby for the player's balance and shows it when it comes.
        /// </summary>
        public void GetPlayersBalance()
        {
            if (!Lobby.IsLoggedIn)
            {
                return;
            }

            LobbyRequestHandle handle = Lobby.RefreshUserBalance(ServiceLocator.Get<CurrencyConversionService>().BaseCurrency);
            EventHelper.RaiseAsync(handle.Completed, new System.Threading.SendOrPostCallback(OnBalanceRefreshed), handle);
        }

        /// <summary>
        /// Throws the saved filter away and applies the default one to every grid view.
        /// </summary>
        public void ResetFiltersToDefault()
        {
            MainLobbyFilter filter = new MainLobbyFilter(FILTER_NAME);
            filter.SaveFilter();
            filter.HookupChangeNotificationEvents();
            SetFilter(filter);
            RefreshGrids();
        }

        /// <summary>
        /// Fits the window into the work area of a small monitor, or gives it its designed size again.
        /// </summary>
        public void SetupWindowForSmallMonitors(bool smallMonitor)
        {
            Rect area = SystemParameters.WorkArea;
            Width = smallMonitor ? Math.Min(m_DefaultSize.Width, area.Width) : m_DefaultSize.Width;
            Height = smallMonitor ? Math.Min(m_DefaultSize.Height, area.Height) : m_DefaultSize.Height;
            if (smallMonitor)
            {
                Left = area.Left;
                Top = area.Top;
            }
        }

        /// <summary>
        /// Closing the lobby asks first (GoodbyeScreenContent): yes closes it; view status, log in
        /// and join now run their command and keep the lobby open.
        /// </summary>
        protected override void OnClosing(CancelEventArgs e)
        {
            if (!m_ExitConfirmed)
            {
                e.Cancel = true;
                GoodbyeScreenContent content = new GoodbyeScreenContent(Lobby.IsLoggedIn);
                // The answer is acted on once this closing has ended: the modal dialog closes inside it.
                content.DialogClosed += (sender, args) => Dispatcher.BeginInvoke(new System.Action(() => OnGoodbyeScreenClosed(content.Result)));
                ShowDialog(content, PDialogModalMode.Modal);
                return;
            }
            base.OnClosing(e);
        }

        #endregion

        #region Views

        private void BuildViews()
        {
            SkinLobbyGameList games = Skin.Current.GetValue("DefaultGameList", null) as SkinLobbyGameList;
            if (games == null)
            {
                Log.Warning("The skin has no DefaultGameList; the lobby shows no views");
                return;
            }

            foreach (SkinLobbyGame game in games.Games)
            {
                foreach (SkinLobbyView skinView in game.Views)
                {
                    ILobbyView view = CreateView(game, skinView);
                    if (view == null)
                    {
                        Log.Warning("Lobby view [" + skinView.Name + "] of [" + game.Name + "] has no known type");
                        continue;
                    }
                    tabViews.Items.Add(new TabItem
                    {
                        Header = game.Text + " - " + skinView.Text,
                        Tag = skinView,
                        Content = new ContentControl { Tag = view, Content = CreateContent(view, skinView.Name) }
                    });
                }
            }
        }

        private static ILobbyView CreateView(SkinLobbyGame game, SkinLobbyView skinView)
        {
            SkinGridLobbyView grid = skinView as SkinGridLobbyView;
            if (grid != null)
            {
                switch (grid.Type)
                {
                    case SkinGridLobbyView.SkinGridLobbyViewType.PokerRingGame:
                        return new RingGameLobbyView(game.Name);
                    case SkinGridLobbyView.SkinGridLobbyViewType.PokerSitAndGo:
                        return new SitAndGoLobbyView(game.Name);
                    case SkinGridLobbyView.SkinGridLobbyViewType.PokerTournament:
                        return new TournamentLobbyView(game.Name);
                    default:
                        return null;
                }
            }

            SkinWebLobbyView web = skinView as SkinWebLobbyView;
            if (web != null)
            {
                return new WebLobbyView(Skin.Current.ResolvePropertyValue(web.Link), game.Name);
            }

            SkinBasicLobbyView basic = skinView as SkinBasicLobbyView;
            return basic != null ? new BasicLobbyView(game.Name, basic.Items) : null;
        }

        private UIElement CreateContent(ILobbyView view, string viewName)
        {
            GridLobbyView grid = view as GridLobbyView;
            if (grid != null)
            {
                grid.DataGridView = new DataGridView();
                // The grid's view, comparer, columns and context menu come from the window's
                // resources, so it is bound once it is in the window.
                grid.DataGridView.Loaded += (sender, e) => RefreshGrid(grid, viewName);
                grid.DataGridView.MouseDoubleClick += (sender, e) => grid.OpenSelectedGames();
                return grid.DataGridView;
            }

            WebLobbyView web = view as WebLobbyView;
            if (web != null)
            {
                return new BrowserCtrl { Source = web.Uri };
            }

            return new PokerClient.UI.Controls.BasicLobbyCtrl { DataContext = view };
        }

        /// <summary>
        /// Binds the grid to the games of its view's node in the filter tree and asks the lobby for them.
        /// </summary>
        private void RefreshGrid(GridLobbyView grid, string viewName)
        {
            IGameFilter filter = m_Filter.FindViewFilter(grid.ParentGame, viewName);
            grid.RefreshGrid(Lobby.Games(filter));
            if (filter != null && Lobby.IsConnected)
            {
                Lobby.RefreshGames(filter);
            }
        }

        /// <summary>
        /// Refreshes the grids in the window (the others refresh once loaded) and selects the shown view in the filter.
        /// </summary>
        private void RefreshGrids()
        {
            foreach (TabItem tab in tabViews.Items)
            {
                GridLobbyView grid = ViewOf(tab) as GridLobbyView;
                if (grid != null && grid.DataGridView.IsLoaded)
                {
                    RefreshGrid(grid, ((SkinLobbyView)tab.Tag).Name);
                }
            }

            if (tabViews.SelectedItem != null)
            {
                SelectViewFilter((TabItem)tabViews.SelectedItem);
            }
        }

        /// <summary>
        /// Enables the nodes of a grid tab's game and view, so that the filter's active view (whose parts the
        /// filter controls and the advanced filter show) is the grid shown.
        /// </summary>
        private void SelectViewFilter(TabItem tab)
        {
            ILobbyView view = ViewOf(tab);
            LobbyGameFilterPart viewFilter = m_Filter.FindViewFilter(view.ParentGame, ((SkinLobbyView)tab.Tag).Name);
            if (viewFilter != null && view is GridLobbyView)
            {
                m_Filter.Games.FindChild(view.ParentGame).IsEnabled = true;
                viewFilter.IsEnabled = true;
            }
        }

        private void SetFilter(MainLobbyFilter filter)
        {
            m_Filter = filter;
            pnlFilters.DataContext = filter;
            filter.PropertyChanged += OnFilterPropertyChanged;
        }

        private static ILobbyView ViewOf(TabItem tab)
        {
            ContentControl content = tab.Content as ContentControl;
            return content != null ? content.Tag as ILobbyView : null;
        }

        private void SelectTab(Predicate<TabItem> match)
        {
            foreach (TabItem tab in tabViews.Items)
            {
                if (match(tab))
                {
                    tabViews.SelectedItem = tab;
                    return;
                }
            }
        }

        #endregion

        #region Event handlers

        private void tabViews_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (e.Source != tabViews)
            {
                return;
            }

            TabItem tab = tabViews.SelectedItem as TabItem;
            ILobbyView view = tab != null ? ViewOf(tab) : null;
            if (view == null)
            {
                return;
            }

            if (view.RequiresLogin && !Lobby.IsLoggedIn)
            {
                PokerApplicationCommands.Login.Execute(null, this);
                return;
            }

            view.PrepareForDisplay();
            SelectViewFilter(tab);
        }

        private void OnFilterPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Another currency's games have view nodes of their own.
            if (e.PropertyName == "Games")
            {
                RefreshGrids();
            }
        }

        [UISynchronizationRequired]
        /// <summary>
        /// Shows the inactivity message; left unanswered until its own minute runs out, it closes
        /// with OK and the lobby disconnects. Answering it (OK button, Cancel result) keeps the connection.
        /// </summary>
        private void OnInactivity()
        {
            LogoutMessageContent content = new LogoutMessageContent();
            content.DialogClosed += (sender, e) =>
            {
                if (content.DialogContentResult == PDialogResult.OK)
                {
                    Lobby.Disconnect();
                }
            };
            ShowDialog(content, PDialogModalMode.Modeless);
        }

        private void OnSeatOffered(OfferedSeatRecord record)
        {
            if (m_OfferSeat == null || m_OfferSeat.IsClosed)
            {
                m_OfferSeat = ServiceLocator.Get<IDefaultDialogServices>().ShowDialog<OfferSeatContent>(PDialogModalMode.Modeless);
            }
        }

        private void OnBalanceRefreshed(object state)
        {
            LobbyRequestHandle handle = (LobbyRequestHandle)state;
            if (handle.IsError || Lobby.User == null)
            {
                return;
            }

            Dispatcher.BeginInvoke(new System.Action(() =>
            {
                Money balance = Lobby.User.Balance();
                txtBalance.Text = balance.ToString();
                // The first balance after a login warns when there is nothing to play with.
                if (m_CheckBalanceOnLogin && balance.IsZero)
                {
                    ShowDialog(new WarningLowBalanceContent(true, true), PDialogModalMode.Modeless);
                }
                m_CheckBalanceOnLogin = false;
            }));
        }

        private void OnLoggedInChanged(object sender, EventArgs e)
        {
            if (Lobby.IsLoggedIn && IsLoaded)
            {
                OnLoggedIn();
            }
        }

        /// <summary>
        /// Notes the login time (the quick balance window counts from it), fetches the balance and
        /// shows the promotion unless the player chose to hide it.
        /// </summary>
        private void OnLoggedIn()
        {
            m_LoginTime = DateTime.Now;
            m_CheckBalanceOnLogin = true;
            GetPlayersBalance();
            if (!ServiceLocator.Get<GameOptionsManager>().Default.General.HideMar2011Promotion)
            {
                ShowDialog(new Oct2010PromotionContent(), PDialogModalMode.Modeless);
            }
            RefreshGrids();
        }

        private void OnGoodbyeScreenClosed(int result)
        {
            switch (result)
            {
                case 0:
                    m_ExitConfirmed = true;
                    Close();
                    break;
                case 2:
                    PokerApplicationCommands.DisplayAccountVIPStatus.Execute(null, this);
                    break;
                case 3:
                    PokerApplicationCommands.Login.Execute(null, this);
                    break;
                case 4:
                    PokerApplicationCommands.CreateAccount.Execute(null, this);
                    break;
            }
        }

        private void txtBalance_MouseLeftButtonUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            if (QuickBalanceWindowWinLost != null)
            {
                QuickBalanceWindowWinLost.Activate();
                return;
            }

            QuickBalanceWindowWinLost = new QuickBalanceWindow(Skin.Current.ApplicationTitle, m_LoginTime) { Owner = this };
            QuickBalanceWindowWinLost.Show();
        }

        private void menuExit_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        private void btnAdvancedFilter_Click(object sender, RoutedEventArgs e)
        {
            ShowDialog(new AdvancedFilterContent { Filter = m_Filter }, PDialogModalMode.Modeless);
        }

        #endregion
    }
}
