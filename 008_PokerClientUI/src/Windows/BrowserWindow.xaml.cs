/*
 * Hosts a browser control, ctrlBrowser, in a window that shows either a web address or a local UI
 * element in the same frame. The constructor sizes the window and wires the browser's events. It
 * also binds the browser's navigation, status bar and title state into this window's dependency
 * properties, and builds the window Title from WindowTitle and WindowSubTitle. New-window requests
 * from a page become either a modal PopupDialog or a DisplayWebLink command. When the browser
 * signals it is closing, the window closes itself, and closing the window closes a loaded browser.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using TORRILOR.Service;
using TORRILOR.Web;
using CommonUI.Controls;
using CommonUI.Dialogs;
using CommonUI.Controls.WebBrowsers;
using CommonUI.Util;
using CommonUI.Windows;
using Math=System.Math;
using TORRILOR.Lobby;
using TORRILOR.Localization;
using TORRILOR.Skinning;
using TORRILOR.Util;
using TORRILOR.View;
using PokerClient.UI.Dialogs;
using PokerClient.UI.Dialogs.Content;
using WindowType = CommonUI.Windows.WindowType;
using EO.Wpf;

namespace PokerClient.UI.Windows
{
    /// <summary>
    /// Interaction logic for BrowserWindow.xaml
    /// </summary>
    public partial class BrowserWindow : CustomFrameWindow
    {
        /// <summary>
        /// Chrome sizes that SetBrowseContentSize adds to the requested content size to get the
        /// window size.
        /// </summary>
        public const double BORDER_THICKNESS = 8;
        public const double HEIGHT_HEADER = 24;
        public const double HEIGHT_STATUSBAR = 18;
        public const double HEIGHT_INTERNAL_NAVIGATION = 39;

        public string WindowTitle
        {
            get { return (string)GetValue(WindowTitleProperty); }
            set { SetValue(WindowTitleProperty, value); }
        }

        /// <summary>
        /// Fixed first part of the window title; it never changes from browser events.
        /// </summary>
        public static readonly DependencyProperty WindowTitleProperty = DependencyProperty.Register ("WindowTitle", typeof (string), typeof (BrowserWindow), new FrameworkPropertyMetadata(null));


        public string WindowSubTitle
        {
            get { return (string)GetValue(WindowSubTitleProperty); }
            set { SetValue(WindowSubTitleProperty, value); }
        }

        /// <summary>
        /// Second part of the window title: the browser page title, or an InfoWindow's title when
        /// element content is shown.
        /// </summary>
        public static readonly DependencyProperty WindowSubTitleProperty = DependencyProperty.Register ("WindowSubTitle", typeof (string), typeof (BrowserWindow), new FrameworkPropertyMetadata(null));

        public bool IsNavigating
        {
            get { return (bool)GetValue(IsNavigatingProperty); }
            set { SetValue(IsNavigatingProperty, value); }
        }

        public static readonly DependencyProperty IsNavigatingProperty = DependencyProperty.Register ("IsNavigating", typeof (bool), typeof (BrowserWindow), new FrameworkPropertyMetadata(false));


        public bool ShowInternalNavigation
        {
            get { return (bool)GetValue(ShowInternalNavigationProperty); }
            set { SetValue(ShowInternalNavigationProperty, value); }
        }

        public static readonly DependencyProperty ShowInternalNavigationProperty = DependencyProperty.Register ("ShowInternalNavigation", typeof (bool), typeof (BrowserWindow), new FrameworkPropertyMetadata(false));


        public bool ShowRewardsButton
        {
            get { return (bool)GetValue(ShowRewardsButtonProperty); }
            set { SetValue(ShowRewardsButtonProperty, value); }
        }

        public static readonly DependencyProperty ShowRewardsButtonProperty = DependencyProperty.Register ("ShowRewardsButton", typeof (bool), typeof (BrowserWindow), new FrameworkPropertyMetadata(false));


        public bool ShowStatusBar
        {
            get { return (bool)GetValue(ShowStatusBarProperty); }
            set { SetValue(ShowStatusBarProperty, value); }
        }

        public static readonly DependencyProperty ShowStatusBarProperty = DependencyProperty.Register ("ShowStatusBar", typeof (bool), typeof (BrowserWindow), new FrameworkPropertyMetadata(false));


        /// <summary>
        /// Non-null while the window shows a local element instead of a page; while it is set,
        /// browser title changes are ignored.
        /// </summary>
        public UIElement InfoContent
        {
            get { return (UIElement)GetValue(InfoContentProperty); }
            set { SetValue(InfoContentProperty, value); }
        }

        public static readonly DependencyProperty InfoContentProperty = DependencyProperty.Register ("InfoContent", typeof (UIElement), typeof (BrowserWindow), new FrameworkPropertyMetadata(null));


        private DefaultCommandHandlers _Handlers;

        /// <summary>
        /// Infinite sizes make the full constructor fall back to an 800 x 600 content area.
        /// </summary>
        public BrowserWindow(string title) : this(title, double.PositiveInfinity, double.PositiveInfinity)
        {}

        public BrowserWindow(string title, double width, double height) : base(WindowType.HistoryWindow)
        {
            this.InitializeComponent ();

            // The rewards button appears only when the site supports the REWARDS feature.
            this.ShowRewardsButton = BaseTORRILORService<GameLobby>.FromService.IsFeatureSupportedForSite(FeatureCode.REWARDS);
            this.WindowTitle = title.SafeToString();
            
            // Runs before the bindings below exist, so ShowInternalNavigation and ShowStatusBar
            // are still false here. For the defaults, the window becomes 808 x 632 (600 + 8 + 24),
            // unless the layout needs more.
            this.SetBrowseContentSize((!double.IsInfinity(width)) ? width : 800, (!double.IsInfinity(height)) ? height : 600);

            this.ctrlBrowser.BrowserClosing += this.BrowserOnBrowserClosing;
            this.ctrlBrowser.TitleChanged += this.ctrlBrowser_TitleChanged;
            this.ctrlBrowser.NewWindow += this.ctrlBrowser_NewWindow;

            // These bindings mirror the browser control's state onto this window, so XAML bound to
            // the window follows the browser.
            this.SetBinding(IsNavigatingProperty, new Binding ("IsNavigating") {Source = this.ctrlBrowser});
            this.SetBinding(ShowInternalNavigationProperty, new Binding ("ShowInternalNavigation") {Source = this.ctrlBrowser});
            this.SetBinding(ShowStatusBarProperty, new Binding ("ShowStatusBar") {Source = this.ctrlBrowser});
            this.SetBinding(WindowSubTitleProperty, new Binding ("Title") {Source = this.ctrlBrowser});

            // The window Title comes from WindowTitle and WindowSubTitle through the converter
            // with the pattern "{0} - {1}". It is re-read whenever either part changes.
            MultiBinding titleBinding = new MultiBinding ();
            titleBinding.Bindings.Add(new Binding ("WindowTitle") {Source = this});
            titleBinding.Bindings.Add(new Binding ("WindowSubTitle") {Source = this});
            titleBinding.ConverterParameter = "{0} - {1}";
            titleBinding.Converter = ValueConverters.MultiStringFormatConverter;
            this.SetBinding(TitleProperty, titleBinding);

            this._Handlers = new DefaultCommandHandlers(this);    
            // Starts false; only callers outside this class change it.
            this.IsReused = false;

        }

        public bool IsReused { get; set; }

        private void BrowserOnBrowserClosing(object sender, EventArgs e)
        {
            // Unsubscribing first means a repeated closing event cannot queue a second Close.
            // BeginInvoke defers Close until the browser's event handler has returned.
            this.ctrlBrowser.BrowserClosing -= this.BrowserOnBrowserClosing;
            DispatcherHelper.BeginInvoke(this.Dispatcher, new TORRILOR.Util.Action(this.Close));
        }

        void ctrlBrowser_TitleChanged(object sender, EventArgs e)
        {
            if (this.InfoContent == null)
            {
                this.WindowSubTitle = this.ctrlBrowser.Title;
                // Forces the title multi-binding to be evaluated again with the new subtitle.
                this.InvalidateProperty(TitleProperty);
            }
        }

        void ctrlBrowser_NewWindow(object sender, NewWindowEventArgs e)
        {
            // A required popup is shown modally: the dialog hosts the WebView instance supplied by
            // the event, is not resizable, and is titled with the application title and the window
            // name. ShowDialog blocks until it closes.
            if (e.PopupDialogRequired)
            {
                PopupDialog popup = new PopupDialog {WindowStartupLocation = WindowStartupLocation.CenterScreen};

                popup.SetContent(new WebViewContent(popup, e.WebViewInstance as EO.Wpf.WebView) { AllowResize = false, Title = string.Format("{0} - {1}", Skin.Current.ApplicationTitle, e.WindowName) });

                popup.ShowDialog();
                return;
            }

            // Any other new-window request is passed on as a link with the page's requested size
            // and resize flag. It is marked for an external browser with internal navigation off.
            WebLink link = new WebLink
                            {
                                Uri = e.NewUri,
                                Width = e.Width,
                                Height = e.Height,
                                WindowName = e.WindowName,
                                AllowResize = e.CanResize,
                                ShowInternalNavigation = false,
                                ExternalBrowser = true
                            };

            PokerApplicationCommands.DisplayWebLink.Execute(link, this);
        }

        /// <summary>
        /// Width gets one border (8); height gets border and header (32), plus 39 for internal
        /// navigation and 18 for the status bar when shown. Example: 800 x 700 with both bars gives
        /// 808 x 789. The window is then measured, and the minimum is raised to the desired size if
        /// that is larger. The window opens at exactly its minimum size.
        /// </summary>
        public void SetBrowseContentSize(double width, double height)
        {
            double borderHeight = 0;
            double borderWidth = 0;

            borderWidth += BORDER_THICKNESS; // need the border space
            borderHeight += BORDER_THICKNESS; // need the border space

            borderHeight += HEIGHT_HEADER + ((this.ShowInternalNavigation) ? HEIGHT_INTERNAL_NAVIGATION : 0) + ((this.ShowStatusBar) ? HEIGHT_STATUSBAR : 0);  // height of toolbars on top

            // set the window sizes properly
            width += borderWidth;
            height += borderHeight;

            this.MinWidth = width;
            this.MinHeight = height;
            // Forces a layout pass so DesiredSize reflects the new minimums before it is compared.
            this.UpdateLayout();

            Size desired = this.DesiredSize;

            this.MinWidth = Math.Max(desired.Width, width);
            this.MinHeight = Math.Max(desired.Height, height);

            this.Width = this.MinWidth;
            this.Height = this.MinHeight;
        }

        protected override void OnClosed(EventArgs e)
        {
            // The browser is closed only when the control exists and is loaded.
            if (this.ctrlBrowser != null && this.ctrlBrowser.IsLoaded)
            {
                this.ctrlBrowser.CloseBrowser();
            }

            base.OnClosed(e);
        }


        /// <summary>
        /// A malformed or relative string makes the Uri constructor throw. The error is logged and
        /// shown as a message instead of reaching the caller, and the current page stays.
        /// </summary>
        public void Navigate(string uri)
        {
            try
            {
                this.Navigate(new Uri(uri));
            }
            catch(Exception ex)
            {
                Log.Error(ex);
                ServiceLocator.Get<IDialogServices>().ShowMessage(new TranslatedText(TranslationId.Format_Message_Info, ex.Message));
            }
        }

        public void Navigate(Uri uri)
        {
            try
            {
                // Clearing InfoContent lets browser title changes update the subtitle again.
                this.InfoContent = null;
                this.ctrlBrowser.Source = uri;
                this.InvalidateProperty(TitleProperty);
            }
            catch(Exception ex)
            {
                Log.Error(ex);
                ServiceLocator.Get<IDialogServices>().ShowMessage(new TranslatedText(TranslationId.Format_Message_Info, ex.Message));
            }
        }

        public void Navigate(UIElement content)
        {
            if (content == null) return;

            // A loaded page is replaced by about:blank so it stops showing. A browser with no
            // source keeps its null source.
            this.ctrlBrowser.Source = (this.ctrlBrowser.Source != null) ? new Uri("about:blank") : this.ctrlBrowser.Source;
            this.InfoContent = content;
            // Both bars are switched on before SetBrowseContentSize so their heights are counted,
            // which gives 808 x 789 for 800 x 700 content.
            this.ShowInternalNavigation = true;

            if (content is InfoWindow)
            {
                // An InfoWindow supplies its own title as the subtitle; other elements keep the
                // previous subtitle.
                this.WindowSubTitle = ((InfoWindow) content).WindowTitle;
                this.InvalidateProperty(TitleProperty);
            }

            this.ShowStatusBar = true;
            this.SetBrowseContentSize(800, 700);

            // Element content may be resized by the user.
            this.ResizeMode = ResizeMode.CanResize;
        }

    }
}
