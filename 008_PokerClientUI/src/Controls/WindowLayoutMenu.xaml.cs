/*
 * A menu of window layouts and open windows. The button click opens its context menu. When the
 * menu opens, the custom-layouts item is enabled only if WindowLayoutService reports a custom
 * layout. Both submenus are rebuilt from that service each time they open. The custom-layouts
 * submenu lists each CustomLayout by name with the ChangeWindowLayout command. The window list
 * gets three bulk commands, a separator and one numbered entry per active window.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using TORRILOR.Localization;
using TORRILOR.Service;
using TORRILOR.Util;
using CommonUI.Service;
using CommonUI.Layouts;
using CommonUI.Windows;
using CommonUI.Controls;

namespace PokerClient.UI.Controls
{
    /// <summary>
    /// Interaction logic for WindowLayoutMenu.xaml
    /// </summary>
    public partial class WindowLayoutMenu : UserControl
    {
        public WindowLayoutMenu()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The null check still returns quietly when sender is not a SkinButton or has no context
        /// menu attached.
        /// </summary>
        private void WindowLayoutButton_Click(object sender, RoutedEventArgs e)
        {
            SkinButton btn = sender as SkinButton;
            DebugUtil.AssertNotNull(btn);

            if (btn == null || btn.ContextMenu == null)
            {
                return;
            }

            // With no target set, the menu is placed at the button. A target that is already set
            // is kept.
            if (btn.ContextMenu.PlacementTarget == null)
            {
                btn.ContextMenu.PlacementTarget = btn;
            }

            btn.ContextMenu.IsOpen = true;
        }


        private void WindowLayoutMenu_Opened(object sender, RoutedEventArgs e)
        {
            WindowLayoutService layoutSerivice = ServiceLocator.Get<WindowLayoutService>();

            this.mnuCustomLayouts.IsEnabled = layoutSerivice.ContainsCustomLayout;
        }

        private void CustomLayoutsMenuItem_SubmenuOpened(object sender, RoutedEventArgs e)
        {
            // The submenu is cleared first, so reopening it does not duplicate entries.
            this.mnuCustomLayouts.Items.Clear();
            var layoutCollection = ServiceLocator.Get<WindowLayoutService>().SavedLayouts;

            foreach (Layout layout in layoutCollection)
            {
                // Saved layouts that are not CustomLayout are skipped. The layout name is both the
                // header and the command parameter.
                if (layout is CustomLayout)
                {
                    MenuItem mnuLayout = new MenuItem();
                    mnuLayout.Header = layout.Name;
                    mnuLayout.Command = PokerApplicationCommands.ChangeWindowLayout;
                    mnuLayout.CommandParameter = layout.Name;
                    this.mnuCustomLayouts.Items.Add(mnuLayout);
                }
            }

            this.mnuCustomLayouts.InvalidateVisual();
            this.mnuCustomLayouts.InvalidateArrange();
        }

        private void WindowListMenuItem_SubmenuOpened(object sender, RoutedEventArgs e)
        {
            var baseWindowList = ServiceLocator.Get<WindowLayoutService>().ActiveWindows;

            // The submenu is rebuilt on every opening, so it reflects windows opened or closed
            // since the last time.
            this.mnuWindowList.Items.Clear();


            this.mnuWindowList.Items.Add(new MenuItem { Header = Translator.Translate(TranslationId.ClosePokerWindows), Command = PokerApplicationCommands.CloseAllGames });
            this.mnuWindowList.Items.Add(new MenuItem { Header = Translator.Translate(TranslationId.RestorePokerWindows), Command = PokerApplicationCommands.RestoreAllGames });
            this.mnuWindowList.Items.Add(new MenuItem { Header = Translator.Translate(TranslationId.MinimizePokerWindows), Command = PokerApplicationCommands.MinimizeAllGames });
            this.mnuWindowList.Items.Add(new Separator { });

            // Numbering starts at 1, so the second active window shows as "2. " followed by its
            // title.
            int i = 1;
            foreach (var window in baseWindowList)
            {
                // The window object itself is passed as the command parameter, not its title.
                this.mnuWindowList.Items.Add(new MenuItem { Header = String.Format("{0}. {1}", i, window.Title), Command = PokerApplicationCommands.ChangeWindow, CommandParameter = window });
                ++i;
            }

            this.mnuWindowList.InvalidateVisual();
            this.mnuWindowList.InvalidateArrange();
        }
    }
}
