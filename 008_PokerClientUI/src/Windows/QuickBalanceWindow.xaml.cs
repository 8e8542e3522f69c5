/*
 * Shows a fixed-size window that loads the quick balance web page into an embedded browser, with a
 * message giving the minutes elapsed since login. When the window loads, and only if the lobby is
 * connected and logged in, a user security token is requested. The URL travels on the request's
 * Tag2, and the completion callback displays it in the browser. The window title joins its own
 * title with the browser's page title through a multi-binding. A close raised by the browser is
 * deferred through the dispatcher, and on close the browser is shut down and the main lobby
 * window's reference is cleared.
 */
using TORRILOR;
using TORRILOR.Lobby;
using TORRILOR.Service;
using TORRILOR.Skinning;
using TORRILOR.Util;
using CommonUI.Controls;
using CommonUI.Windows;
using System;

namespace PokerClient.UI.Windows
{
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Data;
    using TORRILOR.Localization;
    using TORRILOR.Rewards;
    using TORRILOR.Threading;
    using TORRILOR.Web;
    using CommonUI.Util;
    using TORRILOR.Lobby.Controllers;
    using System.Threading;

    public partial class QuickBalanceWindow : CustomFrameWindow
    {
        #region Constants
        /// <summary>
        /// Subtracted from both axes when the window cannot be resized and added otherwise, in
        /// SetBrowseContentSize.
        /// </summary>
        public const double BORDER_THICKNESS = 8;
        /// <summary>
        /// Extra height that SetBrowseContentSize adds in every case, on top of the border
        /// adjustment.
        /// </summary>
        public const double HEIGHT_HEADER = 28;        
        #endregion Constants

        #region Member Fields
        /// <summary>
        /// Created last in the constructor for this window and held in this field for the window's
        /// lifetime.
        /// </summary>
        private DefaultCommandHandlers _Handlers;
        private SafeTimer _TimerShowTop;        
        #endregion Member Fields

        #region Properties
        /// <summary>
        /// No default value is given, so the title stays null until the constructor assigns it.
        /// </summary>
        public static readonly DependencyProperty WindowTitleProperty =
            DependencyProperty.Register("WindowTitle",
                                        typeof(string),
                                        typeof(QuickBalanceWindow),
                                        new FrameworkPropertyMetadata((PropertyChangedCallback)null));

        /// <summary>
        /// Fed from the browser's Title through CreateBindings, so the second half of the window
        /// title follows the loaded page.
        /// </summary>
        public static readonly DependencyProperty WindowSubTitleProperty =
            DependencyProperty.Register("WindowSubTitle",
                                        typeof(string),
                                        typeof(QuickBalanceWindow),
                                        new FrameworkPropertyMetadata((PropertyChangedCallback)null));

        /// <summary>
        /// Mirrors the browser's IsNavigating through the binding made in CreateBindings.
        /// </summary>
        public static readonly DependencyProperty IsNavigatingProperty =
            DependencyProperty.Register("IsNavigating",
                                        typeof(bool),
                                        typeof(QuickBalanceWindow),
                                        new FrameworkPropertyMetadata(false));

        public static readonly DependencyProperty ShowWinLostProperty =
            DependencyProperty.Register("ShowWinLost",
                                        typeof(bool),
                                        typeof(QuickBalanceWindow),
                                        new FrameworkPropertyMetadata(false));

        public static readonly DependencyProperty MessageProperty =
            DependencyProperty.Register("Message",
                                        typeof(string),
                                        typeof(QuickBalanceWindow),
                                        new FrameworkPropertyMetadata(string.Empty));
        
        public string WindowTitle
        {
            get { return (string)GetValue(WindowTitleProperty); }
            set { SetValue(WindowTitleProperty, value); }
        }

        public string WindowSubTitle
        {
            get { return (string)GetValue(WindowSubTitleProperty); }
            set { SetValue(WindowSubTitleProperty, value); }
        }

        public bool IsNavigating
        {
            get { return (bool)GetValue(IsNavigatingProperty); }
            set { SetValue(IsNavigatingProperty, value); }
        }

        public bool ShowWinLost
        {
            get { return (bool)GetValue(ShowWinLostProperty); }
            set { SetValue(ShowWinLostProperty, value); }
        }
        public string Message
        {
            get { return (string)GetValue(MessageProperty); }
            set { SetValue(MessageProperty, value); }
        }
        #endregion Properties

        #region Constructor

        public QuickBalanceWindow(string title,DateTime loginTime)
            : base(WindowType.RectangleWindow)
        {
            InitializeComponent();

            // ResizeMode must be set before SetBrowseContentSize, which reads it to decide whether
            // the border is subtracted or added.
            ResizeMode = ResizeMode.NoResize;
            ShowInTaskbar = false;
            ShowMaximizeButton = false;
            ShowMinimizeButton = false;
            // Counts the whole minutes since loginTime plus one, dropping seconds: 1 day, 2 hours
            // and 5 minutes gives 5 + 1 + 2*60 + 1*1440 = 1566, and a login 40 seconds ago gives
            // 1.
            Message = (string)new TranslatedText(TranslationId.DSKMinLogin, (DateTime.Now - loginTime).Minutes + 1 + (DateTime.Now - loginTime).Hours * 60 + (DateTime.Now - loginTime).Days * 1440);
            // Requests 250 by 300 for the content; SetBrowseContentSize turns this into the final
            // window size.
            SetBrowseContentSize(250, 300);

            Loaded += QuickBalanceWindow_Loaded;
            // Lets the page close the window through BrowserOnBrowserClosing.
            ctrlBrowser.BrowserClosing += new EventHandler(BrowserOnBrowserClosing);
            WindowTitle = StringUtil.SafeToString(title);            
            // Runs after InitializeComponent because every binding uses ctrlBrowser, the named
            // XAML element, as its source.
            CreateBindings();
            _Handlers = new DefaultCommandHandlers(this);
        }
        #endregion Constructor

        #region Methods

        private void CreateBindings()
        {
            Binding bindingIsNavigatingProperty = new Binding("IsNavigating");
            bindingIsNavigatingProperty.Source = ctrlBrowser;
            SetBinding(IsNavigatingProperty, bindingIsNavigatingProperty);

            Binding bindingShowStatusBar = new Binding("ShowStatusBar");
            bindingShowStatusBar.Source = ctrlBrowser;
            SetBinding(CustomFrameWindow.ShowStatusBarProperty, bindingShowStatusBar);        

            Binding bindingWindowSubTitle = new Binding("Title");
            bindingWindowSubTitle.Source = ctrlBrowser;
            SetBinding(WindowSubTitleProperty, bindingWindowSubTitle);

            Binding bindingTitle1 = new Binding("WindowTitle") { Source = this };
            Binding bindingTitle2 = new Binding("WindowSubTitle") { Source = this };

            MultiBinding bindingTitle = new MultiBinding();
            bindingTitle.Bindings.Add(bindingTitle1);
            bindingTitle.Bindings.Add(bindingTitle2);
            // The parameter places WindowTitle first and WindowSubTitle second around a dash.
            bindingTitle.ConverterParameter = "{0} - {1}";
            bindingTitle.Converter = ValueConverters.MultiStringFormatConverter;
            SetBinding(Window.TitleProperty, bindingTitle);
        }

        private void QuickBalanceWindow_Loaded(object sender, RoutedEventArgs e)
        {
            // Unsubscribes at once so the token request is made only on the first Loaded event,
            // even if the window is loaded again.
            Loaded -= QuickBalanceWindow_Loaded;
            var lobby = GameLobby.FromService;
            // Without a connected, logged-in lobby no token is requested and no URL is displayed.
            if (!lobby.IsConnected || !lobby.IsLoggedIn)
            {
                return;
            }

            var urlSkinProperty = SkinUrlPropertyNames.QuickBalance;
            var url = WebViewUtil.GetUrl(urlSkinProperty);
            // Both flags are attached as link parameters to the skin's quick balance URL before
            // the token is requested for that URL's category.
            url.Parameters.Add(new TORRILOR.Web.WebLinkParameter() { Name = "ShowWinLost", Value = "true" });
            url.Parameters.Add(new TORRILOR.Web.WebLinkParameter() { Name = "ShowSessionBalance", Value = "true" });
            var handle = lobby.GenerateUserSecurityToken(url.UserSecurityTokenCategory);
            EventHelper.RaiseAsync(handle.Completed, new SendOrPostCallback(OnGenerateTokenCompleted), handle);
            {
                // Only a LobbyRequest can carry the URL on Tag2; for other handle types the
                // callback finds no WebLink and displays nothing.
                if (handle is LobbyRequest request)
                {
                    request.Tag2 = url;
                }
            }
        }
        /// <summary>
        /// Receives the request handle as its state and displays the page only when that handle is
        /// a LobbyRequest whose Tag2 holds a WebLink and the browser control exists.
        /// </summary>
        [UISynchronizationRequired]
        private void OnGenerateTokenCompleted(object state)
        {
            if (state is LobbyRequest request)
            {
                if (request.Tag2 is WebLink url)
                {
                    if (ctrlBrowser != null)
                    {
                        url.Display(this, ctrlBrowser);
                    }
                }
            }
        }

        /// <summary>
        /// Reloads the current browser page and can be called from outside the window.
        /// </summary>
        public void RefreshContent()
        {
            ctrlBrowser.Refresh();
        }

        private void BrowserOnBrowserClosing(object sender, EventArgs e)
        {
            // Detaches first so a repeated closing event from the browser cannot queue a second
            // Close.
            ctrlBrowser.BrowserClosing -= new EventHandler(BrowserOnBrowserClosing);

             // Close is queued on the window's dispatcher instead of being called inside the
             // browser's own event handler.
             DispatcherHelper.BeginInvoke(this.Dispatcher,
                                          new TORRILOR.Util.Action(
                                              delegate()
                                                  {
                                                      Close();
                                                      return;
                                                  }));

            return;
        }

        public void SetBrowseContentSize(double width, double height)
        {
            // With NoResize, as the constructor sets, a request of 250 by 300 becomes 250 - 8 =
            // 242 wide and 300 - 8 + 28 = 320 high before layout is measured.
            double deltaWidth = 0;
            double deltaHeight = 0;

            if (ResizeMode == ResizeMode.NoResize)
            {
                deltaWidth -= BORDER_THICKNESS;
                deltaHeight -= BORDER_THICKNESS;
            }
            else
            {
                deltaWidth += BORDER_THICKNESS;
                deltaHeight += BORDER_THICKNESS;
            }

            // we expect the heading to cost window space
            deltaHeight += HEIGHT_HEADER;

            width = width + deltaWidth;
            height = height + deltaHeight;

            MinWidth = width;
            MinHeight = height;

            // A layout pass refreshes DesiredSize against the new minimums, and the larger of the
            // measured and computed size wins on each axis.
            UpdateLayout();

            Size desiredSize = DesiredSize;

            MinWidth = Math.Max(desiredSize.Width, width);
            MinHeight = Math.Max(desiredSize.Height, height);

            // Width and Height are pinned to the minimums, so the window opens at the smallest
            // size it allows.
            Width = MinWidth;
            Height = MinHeight;
        }

        protected override void OnClosed(EventArgs e)
        {
            // The browser is told to close only while it is still loaded.
            if (ctrlBrowser != null && ctrlBrowser.IsLoaded)
            {
                ctrlBrowser.CloseBrowser();
            }
            ((MainLobbyWindow)Application.Current.MainWindow).QuickBalanceWindowWinLost = null;
            base.OnClosed(e);
        }

        private void ButtonBase_OnClick(object sender, RoutedEventArgs e)
        {
            // Closing here goes through OnClosed, so the browser and the lobby reference are
            // cleaned up the same way as for any other close.
            this.Close();
        }

        #endregion Methods    

    }
}
