/*
 * Options page for the player's avatar: a classic avatar picked by number and a dynamic avatar
 * asset, both read from the lobby's user once avatar IDs are refreshed. RefreshAvatars asks the
 * lobby for fresh IDs and shows a loading overlay on the request's Completed handle.
 * OnAvatarsRefreshed then copies the values into the dependency properties. Refreshes run on
 * Loaded, on each lobby login change while loaded, and when the change-avatar browser closes.
 * Saving sends only the classic ID; the dynamic avatar is changed through a web page.
 */
using System;
using System.Windows;
using TORRILOR;
using TORRILOR.Game.Common;
using TORRILOR.Lobby;
using TORRILOR.Localization;
using TORRILOR.Service;
using TORRILOR.Skinning;
using TORRILOR.Util;
using TORRILOR.Util.Collections;
using TORRILOR.Web;
using CommonUI;
using CommonUI.Controls;
using CommonUI.Util;
namespace PokerClient.UI.Dialogs.Content.Options
{
    public partial class Avatar_Options : IOptions
    {
        public static readonly DependencyProperty ClassicAvatarIDProperty =
            DependencyProperty.Register("ClassicAvatarID", typeof(int), typeof(Avatar_Options));
        public static readonly DependencyProperty DynamicAvatarAssetIDProperty =
            DependencyProperty.Register("DynamicAvatarAssetID", typeof(string), typeof(Avatar_Options));
        public static readonly DependencyProperty GraphicsProperty =
            DependencyProperty.Register("Graphics", typeof(GraphicsOptions), typeof(Avatar_Options));
        public Avatar_Options()
        {
            InitializeComponent();
            // Starts at avatar 0 with an empty asset ID; these values stay in place while no one
            // is logged in.
            ClassicAvatarID = 0;
            DynamicAvatarAssetID = String.Empty;
            Loaded += OnLoaded;
            Unloaded += OnUnloaded;
        }
        private void OnUnloaded(object sender, RoutedEventArgs e)
        {
            if (DesignMode.IsDesignMode)
                return;
            ServiceLocator.Get<GameLobby>().LoggedInChanged -= lobby_LoggedInChanged;
        }
        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            if (DesignMode.IsDesignMode)
                return;
            // The subscription lets a later login fill in the avatars; it is added on every Loaded
            // and removed on Unloaded.
            ServiceLocator.Get<GameLobby>().LoggedInChanged -= lobby_LoggedInChanged;
            // Removing before adding keeps one handler attached even if Loaded fires twice without
            // an Unloaded between, since removing an absent handler does nothing.
            ServiceLocator.Get<GameLobby>().LoggedInChanged += lobby_LoggedInChanged;
            GameOptionsManager gameOptions = ServiceLocator.Get<GameOptionsManager>();
            SetValue(GraphicsProperty, gameOptions.Default.Graphics);
            RefreshAvatars();
        }
        public int ClassicAvatarID
        {
            get { return (int)GetValue(ClassicAvatarIDProperty); }
            set { SetValue(ClassicAvatarIDProperty, value); }
        }
        public string DynamicAvatarAssetID
        {
            get { return (string)GetValue(DynamicAvatarAssetIDProperty); }
            private set { SetValue(DynamicAvatarAssetIDProperty, value); }
        }
        #region Methods
        public void RefreshAvatars()
        {
            GameLobby lobby = ServiceLocator.Get<GameLobby>();
            // Without a connected, logged-in lobby nothing is requested and the current IDs stay
            // as they are.
            if (lobby.IsConnected && lobby.IsLoggedIn)
            {
                LobbyRequestHandle waitHandle = lobby.RefreshAvatarIDs();
                loadingDynamicAvatarCtrl.DisplayAndWait(waitHandle.Completed, new TranslatedText(TranslationId.LoadingAvatar));
                // The same Completed handle drives both the loading overlay and the
                // OnAvatarsRefreshed callback.
                EventHelper.RaiseAsync(waitHandle.Completed, new UIAction(OnAvatarsRefreshed));
            }
        }
        private void lobby_LoggedInChanged(object sender, EventArgs e)
        {
            RefreshAvatars();
        }
        private void OnAvatarsRefreshed()
        {
            GameLobby lobby = ServiceLocator.Get<GameLobby>();
            // Checked again because the connection or login can change while the refresh request
            // is pending.
            if (lobby.IsConnected && lobby.IsLoggedIn)
            {
                ClassicAvatarID = lobby.User.AvatarID;
                AvatarManager avatarManager = TORRILORApplication.Current.GetService<AvatarManager>();
                DynamicAvatarAssetID = avatarManager.Get(lobby.User.DynamicAvatarID);
            }
        }
        #endregion
        #region Events
        private void btnPrevClassicAvatar_Click(object sender, RoutedEventArgs e)
        {
            // Classic IDs wrap within 0 to 19: from 0 this step goes to 19 instead of -1.
            if ((ClassicAvatarID - 1) < 0)
            {
                ClassicAvatarID = 19;
                return;
            }
            ClassicAvatarID = ClassicAvatarID - 1;
        }
        private void btnNextClassicAvatar_Click(object sender, RoutedEventArgs e)
        {
            // From 19 this step wraps to 0, so the twenty classic avatars form a cycle.
            if ((ClassicAvatarID + 1) > 19)
            {
                ClassicAvatarID = 0;
                return;
            }
            ClassicAvatarID = ClassicAvatarID + 1;
        }
        private void btnChangeAvatar_Click(object sender, RoutedEventArgs e)
        {
            WebLink link = WebViewUtil.GetUrl(SkinUrlPropertyNames.AccountChangeAvatar);
            DebugUtil.AssertNotNull(link);
            // Keeps the browser opened for the change-avatar page in a TypedWeakReference; if
            // Display returns something that is not an IInternalBrowser, StrongTarget is null and
            // no closing hook is added.
            m_SelectionBrowser = new TypedWeakReference<IInternalBrowser>(link.Display() as IInternalBrowser);
            if (m_SelectionBrowser.StrongTarget != null)
            {
                // Closing the browser triggers a refresh so the page picks up an avatar changed on
                // the web.
                m_SelectionBrowser.StrongTarget.BrowserClosing += (s, a) => RefreshAvatars();
            }
        }
        #endregion
        #region NotImplemented
        #region IOptions Members
        public void CommitChanges()
        {
        }
        public bool RequiredLogin
        {
            get { return true; }
        }
        /// <summary>
        /// Set by btnChangeAvatar_Click and read by Close to shut that browser if it is still
        /// reachable.
        /// </summary>
        TypedWeakReference<IInternalBrowser> m_SelectionBrowser;
        public void ShowSubTab(OptionSubTabIdentifier subTab, object state)
        {
        }
        #endregion
        public void Close()
        {
            if (m_SelectionBrowser != null && m_SelectionBrowser.StrongTarget != null)
                m_SelectionBrowser.StrongTarget.CloseBrowser();
        }
        #endregion
        private void btnSaveClassicAvatar_Click(object sender, RoutedEventArgs e)
        {
            // Only a SkinButton sender gets the two-second delayed enable.
            if (sender is SkinButton)
            {
                ((SkinButton)sender).BeginDelayedEnable(TimeSpan.FromSeconds(2));
            }
            GameLobby lobby = ServiceLocator.Get<GameLobby>();
            // When offline or logged out the click sends nothing and shows no confirmation.
            if (lobby.IsConnected && lobby.IsLoggedIn)
            {
                lobby.UpdateAvatarID(ClassicAvatarID);
                DialogHelper.GetParentDialogService(this).ShowMessage(TranslationId.AvatarChanged);
            }
        }
    }
}
