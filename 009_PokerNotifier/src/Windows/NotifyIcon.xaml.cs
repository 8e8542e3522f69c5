/*
 * Hosts the tray icon and its context-menu handlers: double-clicking the icon shows the feed
 * window, and the menu opens the calendar, the client, a single options window or a debug window,
 * or exits. The constructor sets the icon, the tooltip and the translated client menu caption from
 * the current application and skin, and drops the debug entries from the menu.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using TORRILOR.Localization;
using TORRILOR.Skinning;
using CommonUI;
using CommonUI.Windows;
using H.NotifyIcon;
using PokerNotifier.Model;
using TORRILOR;

namespace PokerNotifier.Windows
{

    public partial class NotifyIcon : CustomFrameWindow
    {
        public NotifyIcon()
        {
            InitializeComponent();
            this.taskIcon.Icon = ((WPFApplication)TORRILORApplication.Current).ApplicationIcon;
            this.taskIcon.TrayMouseDoubleClick += ViewNotifications;
            this.taskIcon.ToolTipText = Skin.Current.ApplicationTitle;

            // The debug item and its separator are taken out of the tray menu before it is ever
            // shown.
            this.taskIcon.ContextMenu.Items.Remove(this.mnuShowDebugWindow);
            this.taskIcon.ContextMenu.Items.Remove(this.mnuShowDebugWindowSeperator);

            this.mnuOpenClient.Header = Translator.Translate(TranslationId.OpenSpecificClient, Skin.Current.ApplicationTitle);
        }

        void ViewNotifications(object sender, EventArgs e)
        {
            // Only the first FeedWindow found is revealed; if none exists, the double-click does
            // nothing.
            foreach (Window window in Application.Current.Windows)
            {
                if (window is FeedWindow)
                {
                    window.Visibility = Visibility.Visible;
                    window.BringIntoView();
                    window.Focus();
                    return;
                }
            }
        }

        void ViewCalendar(object sender, EventArgs e)
        {
            CalendarWindow.EnsureVisible();
        }

        void OpenClient(object sender, EventArgs e)
        {
            Client2API.OpenGarsaVel(null);
        }

        void Options(object sender, EventArgs e)
        {
            bool isWindowAlreadyOpen = false;
            // Reuses an open OptionsWindow instead of creating a second one; a new window is shown
            // and activated only when none exists.
            foreach (Window window in Application.Current.Windows)
            {
                if (window != null && window is OptionsWindow)
                {
                    isWindowAlreadyOpen = true;
                    window.Activate();
                    break;
                }
            }
            if (!isWindowAlreadyOpen)
            {
                Window optionsWindow = new OptionsWindow();
                optionsWindow.Show();
                optionsWindow.Activate();
            }

            
        }

        void Exit(object sender, EventArgs e)
        {
            // Exit is refused with a translated message while the client is running, so the
            // application shuts down only once the client has closed.
            if (((NotifierApp)TORRILORApplication.Current).ClientAPI.IsClientRunning)
            {
                // Can't shut down, client is still open
                ShowMessage(new TranslatedText(TranslationId.CantExitWhenClientIsRunning));
                return;
            }

            Application.Current.Shutdown();
        }

        void ShowDebugWindow(object sender, RoutedEventArgs e)
        {
            Window debugWindow = new PokerNotifier.Windows.DebugWindow();
            debugWindow.Show();
        }
    }
}
