/*
 * Manages the game window's side tabs and their floating window. On load it picks a starting tab
 * from the graphics quality. Below High quality it starts a timer that moves from the promotion
 * tab to chat once, unless the user picks a tab first. Two routed commands, enabled only while
 * logged in, are bound here: one moves the tab frame into a floating window owned by the game
 * window, and one opens the notes tab for a named player. While the floating window is open the
 * tab view size is held at Mini, and its activation and closing call back into the game window.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using TORRILOR;
using TORRILOR.Game.Common;
using TORRILOR.Lobby;
using TORRILOR.Model;
using TORRILOR.Service;
using TORRILOR.Skinning;
using TORRILOR.Threading;
using TORRILOR.Util.Patterns;
using TORRILOR.View;
using CommonUI.Controls;
using CommonUI.Docking;
using CommonUI.Windows;
using PokerClient.UI.GameTabs;
using PokerClient.UI.Windows;

namespace PokerClient.UI.Controls
{
    /// <summary>
    /// Interaction logic for ActionsPanelCtrl.xaml
    /// </summary>
    public partial class ActionsPanelCtrl : UserControl
    {
        /// <summary>
        /// Created on load only when graphics quality is not High and not in design mode, and
        /// disposed and nulled on unload. Its Enable flag also means the automatic switch to chat
        /// is still pending: the first tick or a user tab change clears it.
        /// </summary>
        private SafeTimer m_TabTimer;
        /// <summary>
        /// Holds the floating window while the tabs are detached and is null while they are docked;
        /// it is cleared on close and on unload.
        /// </summary>
        private FloatingDockWindow m_FloatingGameTabs;
        private GameWindow m_GameWindow;

        public ActionsPanelCtrl(GameWindow wnd)
        {
            m_GameWindow = wnd;
            InitializeComponent();
            // The bindings go on the game window so the commands work anywhere under it; a
            // floating window gets its own set later because it sits outside that element tree.
            AddCommandBindings(wnd);
        }

        private void AddCommandBindings(UIElement element)
        {
            element.CommandBindings.Add(new CommandBinding(PokerApplicationCommands.DetachGameTabs,
                ExecuteDetachGameTabs,
                CanExecuteDetachGameTabs
                ));

            element.CommandBindings.Add(new CommandBinding(PokerApplicationCommands.DisplayNotesGameTab,
                ExecuteDisplayNotesGameTab,
                CanExecuteDisplayNotesGameTab
                ));
            
            // Makes WPF run the CanExecute handlers again so the new bindings get their enabled
            // state.
            CommandManager.InvalidateRequerySuggested();
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            // High quality opens on chat at once; other qualities show promotions first and switch
            // to chat after six seconds.
            if (TORRILORApplication.Current.GraphicsQuality != GraphicsQuality.High)
            {
                tbiPromotion.IsSelected = true;

                // The null check keeps a second timer from being created if Loaded fires again
                // before an unload.
                if (!TORRILOR.Util.DesignMode.IsDesignMode &&
                    m_TabTimer == null)
                {
                    m_TabTimer = new GenericSafeTimer("GameTabTimer", OnTabTimerTick,
                        null /* state */,
                        TimeSpan.FromSeconds(6) /* dueTime */,
                        TimeSpan.FromSeconds(6) /* period */);

                    m_TabTimer.Behaviour = SafeTimer.ReentrantBehaviour.EnqueueReentrant;
                }
            }
            else
            {
                tbiChat.IsSelected = true;
            }
        }

        private void UserControl_Unloaded(object sender, RoutedEventArgs e)
        {
            if (m_TabTimer != null)
            {
                m_TabTimer.Dispose();
                m_TabTimer = null;
            }

            // Only the reference is dropped; the floating window is not closed here.
            m_FloatingGameTabs = null;
        }

        public GameLobby Lobby
        {
            // Looked up from the service locator on every access rather than cached.
            get { return ServiceLocator.Get<GameLobby>(); }
        }

        [TORRILOR.Util.UISynchronizationRequired]
        private void OnTabTimerTick(object state)
        {
            // The Enable check makes the switch happen at most once: the first tick clears it, so
            // later ticks in each six-second period do nothing, and nothing happens if the user
            // already changed tab.
            if (m_TabTimer != null && m_TabTimer.Enable)
            {
                m_TabTimer.Enable = false;
                tbiChat.IsSelected = true;
            }
        }

        private void GameTabs_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // SelectionChanged bubbles up from nested selectors inside the tabs, so only a change
            // raised by tabsFrame itself counts as picking a tab.
            if ((e.Source as DockFrame) != tabsFrame)
            {
                return;
            }
            
            // Picking a tab by hand cancels the pending switch to chat.
            if (m_TabTimer != null && m_TabTimer.Enable)
            {
                m_TabTimer.Enable = false;
            }
        }

        private void thisControl_KeyDown(object sender, KeyEventArgs e)
        {
            // Tab is swallowed so it does nothing inside this control; other keys pass through.
            if (e.Key == Key.Tab)
            {
                e.Handled = true;
                return;
            }
        }

        public void SetGameViewSize(GameViewSize tabsViewSize)
        {
            // While a floating window is open and not closing, any requested size is replaced with
            // Mini; for example, a request for a larger view while detached still gives Mini.
            if (m_FloatingGameTabs != null && !m_FloatingGameTabs.IsClosingOrClosed)
            {
                tabsViewSize = GameViewSize.Mini;
            }
            BaseGameTab.SetViewSize(this, tabsViewSize);
        }

        private void CanExecuteDisplayNotesGameTab(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = Lobby.IsLoggedIn;
        }

        public void ExecuteDisplayNotesGameTab(object sender, ExecutedRoutedEventArgs e)
        {
            tbiNotes.IsSelected = true;

            // The parameter is optional; when it is a string it names the player to select. This
            // assumes the notes tab's content is a ContentControl whose content is a
            // PlayerNotesTab.
            if (e.Parameter != null && e.Parameter is string)
            {
                ((tbiNotes.Content as ContentControl).Content as PlayerNotesTab).SelectPlayer((string)e.Parameter);
            }
        }

        private void CanExecuteDetachGameTabs(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = Lobby.IsLoggedIn;
        }

        public void ExecuteDetachGameTabs(object sender, ExecutedRoutedEventArgs e)
        {
            // An existing window is reused unless it is unloaded or closing; in every case the
            // window is then activated and the view size refreshed.
            if (m_FloatingGameTabs == null || 
                !m_FloatingGameTabs.IsLoaded || 
                m_FloatingGameTabs.IsClosingOrClosed)
            {
                m_FloatingGameTabs = new FloatingDockWindow(tabsFrame);
                m_FloatingGameTabs.WindowLayoutIdentifier = new CommonUI.Layouts.WindowLayoutIdentifier("GameTabPopupWindow", true);
                m_FloatingGameTabs.Owner = m_GameWindow;
                // The window opens offset 5 and 10 from the game window's top-left corner and
                // takes the frame's current rendered size.
                m_FloatingGameTabs.Left = m_GameWindow.Left + 5;
                m_FloatingGameTabs.Top = m_GameWindow.Top + 10;
                m_FloatingGameTabs.Width = tabsFrame.ActualWidth;
                m_FloatingGameTabs.Height = tabsFrame.ActualHeight;

                m_FloatingGameTabs.Activated += OnFloatingGameTabs_Activated;
                m_FloatingGameTabs.Deactivated += OnFloatingGameTabs_Deactivated;
                m_FloatingGameTabs.Closed += OnFloatingGameTabs_Closed;

                // The DefaultCommandHandlers instance is created only for its effect on the window
                // and is not kept; the command bindings are added again because routed commands
                // raised in this window do not reach the game window's bindings.
                new DefaultCommandHandlers(m_FloatingGameTabs);
                AddCommandBindings(m_FloatingGameTabs);

                // The DataContext is bound to the game window so bindings inside the detached tabs
                // resolve the same way they do when docked.
                m_FloatingGameTabs.SetBinding(FrameworkElement.DataContextProperty, new Binding(".") { Source = m_GameWindow });
                m_FloatingGameTabs.Show();
            }
            m_FloatingGameTabs.Activate();
            m_GameWindow.UpdateGameTabsViewSize();
        }

        private void OnFloatingGameTabs_Deactivated(object sender, EventArgs e)
        {
            // Audio state is checked again whenever the floating window loses or gains focus,
            // since it is a top-level window separate from the game window.
            m_GameWindow.UpdateAudioEnabled();
        }

        private void OnFloatingGameTabs_Activated(object sender, EventArgs e)
        {
            m_GameWindow.UpdateAudioEnabled();
        }

        private void OnFloatingGameTabs_Closed(object sender, EventArgs e)
        {
            // The reference is cleared before the size update so SetGameViewSize no longer forces
            // Mini.
            m_FloatingGameTabs = null;
            m_GameWindow.UpdateGameTabsViewSize();
        }

        public void SetPromotionsVisibility(Visibility vis)
        {
            promotionsTab.Visibility = vis;
        }

        public void DisplayTournamentBlast(NotificationItem notificationItem)
        {
            chatTab.DisplayTournamentBlast(notificationItem);
        }
    }
}
