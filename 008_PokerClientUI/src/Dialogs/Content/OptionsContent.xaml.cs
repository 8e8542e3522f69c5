namespace PokerClient.UI.Dialogs.Content
{
    using System.Windows;
    using System.Windows.Controls;

    using TORRILOR.Game.Common;
    using TORRILOR.Game.Poker;
    using TORRILOR.Service;

    using CommonUI.Dialogs.Content;
    using CommonUI.Service;

    using PokerClient.UI.Dialogs.Content.Options;
    using PokerClient.UI.Windows;

    using TORRILOR.Lobby;
    using TORRILOR.Lobby.Controllers;
    using TORRILOR.Localization;
    using TORRILOR.Skinning;
    using TORRILOR.Util;
    using TORRILOR.View;

    using CommonUI.Util;

    /// <summary>
    /// Interaction logic for OptionsContent.xaml
    /// </summary>
    public partial class OptionsContent : DialogContentBase
    {
        /// <summary>
        /// Identifies if the current editing window must be closed due to the opening of the Themes Selection tab
        /// </summary>
        private bool bCloseWindow;

        /// <summary>
        /// The options profile is created in the Loaded handler. CanClose calls Flush on it, so
        /// CanClose needs Loaded to have run first.
        /// </summary>
        private PokerGameOptions m_Options;

        /// <summary>
        /// Initializes a new instance of the <see cref="OptionsContent"/> class.
        /// </summary>
        public OptionsContent()
        {            
            this.InitializeComponent();           
            
        }

        /// <summary>
        /// Gets a value indicating whether AllowMultipleInstances.
        /// </summary>
        public override bool AllowMultipleInstances
        {
            get
            {
                // Only one options dialog can be open at a time.
                return false;
            }
        }

        #region Tab to Option Conversions

        /// <summary>
        /// Converts a <see cref="TabItem"/> to the corresponding <see cref="PokerClient.UI.Dialogs.Content.Options.IOptions"/>.
        /// </summary>
        /// <param name="item">The item to convert to the option interface.</param>
        /// <returns>The corresponding interface.</returns>
        private IOptions ItemToIOptions(object item)
        {
            return this.ItemToIOptions(item, false);
        }

        /// <summary>
        /// Converts a <see cref="TabItem"/> to the corresponding <see cref="PokerClient.UI.Dialogs.Content.Options.IOptions"/>.
        /// </summary>
        /// <param name="item">The item to convert to the option interface.</param>
        /// <param name="ignoreNonDisplayed">If true, null will be returned for non-displayed items.</param>
        /// <returns>The corresponding interface.</returns>
        private IOptions ItemToIOptions(object item, bool ignoreNonDisplayed)
        {
            if (item is TabItem)
            {
                if (((TabItem)item).Content is IOptions)
                {
                    return (IOptions)((TabItem)item).Content;
                }

                // LazyUIContainer content is only built on demand. Resolving it here marks it
                // displayed, which forces its content to be created.
                if (((TabItem)item).Content is PokerClient.UI.Controls.LazyUIContainer)
                {
                    // With ignoreNonDisplayed set, tabs that were never shown return null, so they
                    // are neither validated, committed nor closed.
                    if (ignoreNonDisplayed && !((PokerClient.UI.Controls.LazyUIContainer)((TabItem)item).Content).IsContentDisplayed)
                    {
                        return null;
                    }

                    ((PokerClient.UI.Controls.LazyUIContainer)((TabItem)item).Content).IsContentDisplayed = true;
                    item = ((PokerClient.UI.Controls.LazyUIContainer)((TabItem)item).Content).Content;
                }
            }

            if (item is IOptions)
            {
                return (IOptions)item;
            }

            return null;
        }

        #endregion

        /// <summary>
        /// Instructs the dialog to display a specific tab.
        /// </summary>
        /// <param name="tab">The tab to display.</param>
        /// <param name="subTab">The tab to display within the main.</param>
        /// <param name="state">Custom data that will be passed to the tab</param>
        public void ShowTab(OptionTabIdentifier tab, OptionSubTabIdentifier subTab, object state)
        {
            // The tab identifier's numeric value is used as the tab index, so the order of the
            // identifiers must match the order of the tabs.
            this.tabControl.SelectedIndex = (int)tab;
            IOptions optionTab = this.ItemToIOptions(this.tabControl.SelectedItem);
            if (optionTab != null)
            {
                optionTab.ShowSubTab(subTab, state);
            }
        }

        /// <summary>
        /// This method is performed when the associated dialog is created.
        /// Used to finialize the UI and anything else before the dialog is
        /// displayed to the user.
        /// </summary>
        /// <param name="sender">Sender of the event.</param>
        /// <param name="e">Ignored.</param>
        private void DialogContentBase_Loaded(object sender, RoutedEventArgs e)
        {
            var gameOptions = ServiceLocator.Get<GameOptionsManager>();
            this.m_Options = gameOptions.CreateProfile<PokerGameOptions>();
            DataContext = this.m_Options;

            var skin = Skin.Current;
            if (!skin.GetValue<bool>("CanStoreHandHistory", true))
            {
                this.handHistoryTab.Visibility = Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Check to ensure the content can close.
        /// </summary>
        /// <returns>
        /// True if the content can be closed.
        /// </returns>
        /// <remarks>
        /// This call is performed the user tries to close the content, note
        /// that the dialog itself may call this method more then once if the
        /// view returns false.
        /// </remarks>
        public override bool CanClose()
        {
            // Verify days to keep is valid.
            var handHistoryOption = this.ItemToIOptions(this.tabControl.Items[7], true) as HandHistory_Options;

            if (handHistoryOption != null)
            {
                //
                // Validate Days to keep field.
                // It is only validated when the hand history tab has been displayed.
                //
                
                if (!ValidateDaysToKeepHistroy(handHistoryOption.daysToKeep))
                {
                    // Returning false keeps the dialog open. Nothing is flushed or committed while
                    // the value is invalid.
                    handHistoryOption.daysToKeep.Focus();
                    return false;
                }
            }

            // Changes are only committed and flushed after validation passes.
            foreach (var item in this.tabControl.Items)
            {
                var options = this.ItemToIOptions(item, true);
                if (options != null)
                {
                    options.CommitChanges();
                }
            }

            m_Options.Flush();

            return base.CanClose();
        }

        /// <summary>
        /// Validate the Days to keep input.
        /// </summary>
        /// <returns>
        /// True if validation passed
        /// </returns>
        private bool ValidateDaysToKeepHistroy(TextBox daysToKeepTextBox)
        {
            string inDaysToKeep = daysToKeepTextBox.Text;
            int parsedDaysToKeep = 0;
            bool canShowErrorMsg = false;

            if (inDaysToKeep == string.Empty)
            {
                canShowErrorMsg = true;
            }

            try
            {
                // Convert.ToInt32 throws on text that is not numeric or that overflows Int32.
                // Either case is treated like empty input.
                parsedDaysToKeep = System.Convert.ToInt32(inDaysToKeep);
            }
            catch
            {
                canShowErrorMsg = true;
            }

            if (canShowErrorMsg)
            {
                var dialogService1 = DialogHelper.GetParentDialogService(this);
                if (dialogService1 != null)
                {
                    this.tabControl.SelectedItem = this.handHistoryTab;
                    dialogService1.ShowMessage(
                            new TranslatedText(TranslationId.OPTIONS_INVALID_DAYS_KEEP_HISTORY_D0, inDaysToKeep),
                            new TranslatedText(TranslationId.OPTIONS_TITLE),
                            PMessageBoxButton.OK,
                            true);
                }

                // A dialog service may not be available. The input is still rejected, just without
                // a message.
                return false;
            }

            // Zero is accepted; only negative day counts are rejected.
            if (parsedDaysToKeep < 0)
            {                
                this.tabControl.SelectedItem = this.handHistoryTab;
                var dialogService2 = DialogHelper.GetParentDialogService(this);
                if (dialogService2 != null)
                {
                    dialogService2.ShowMessage(
                    new TranslatedText(TranslationId.OPTIONS_INVALID_DAYS_KEEP_HISTORY_MINUS1),
                    new TranslatedText(TranslationId.OPTIONS_TITLE),
                    PMessageBoxButton.OK,
                    true);
                }

                return false;
            }

            return true;
        }

        /// <summary>
        /// Close this dialog contnet.
        /// </summary>
        /// <param name="result">The dialog result.</param>
        public override void Close(PDialogResult result)
        {
            // Only tabs that were actually displayed get Close called on them; lazy tabs that were
            // never shown are skipped.
            foreach (var item in this.tabControl.Items)
            {
                var options = this.ItemToIOptions(item, true);
                if (options != null)
                {
                    options.Close();
                }
            }

            base.Close(result);
        }

        private void tabControl_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Selection changes of combos and lists inside the tabs bubble up to here.
            if (e.OriginalSource != this.tabControl)
            {
                return;
            }

            if (this.tabControl.SelectedItem is TabItem && !string.IsNullOrEmpty(((TabItem)this.tabControl.SelectedItem).Name) && ((TabItem)this.tabControl.SelectedItem).Name.Equals("tabItemThemes"))
            {
                foreach (CommonUI.Windows.BaseWindow window in ServiceLocator.Get<CommonUI.Service.WindowLayoutService>().ActiveWindows)
                {
                    if (window is GameWindow)
                    {                        
                        if (!this.bCloseWindow)
                        {
                            // The flag stops the suggestion from appearing again when the handler
                            // fires again with the flag still set. In that case the flag is reset
                            // and the selection goes ahead.
                            this.bCloseWindow = true;

                            // The handler is detached while it switches back to tab 0, so the
                            // programmatic selection change does not trigger this logic again. It
                            // is reattached inside the deferred action.
                            this.tabControl.SelectionChanged -= this.tabControl_SelectionChanged;
                            // The message and the switch back are queued at Background priority,
                            // so they run after the current selection change has finished.
                            DispatcherHelper.BeginInvoke(
                            this.Dispatcher,
                            new Action(
                            () =>
                            {
                                var dialogService = DialogHelper.GetParentDialogService(this);
                                dialogService.ShowMessage(
                                        new TranslatedText(TranslationId.OPTIONS_CLOSE_TABLES_SUGGESTION),
                                        new TranslatedText(TranslationId.OPTIONS_THEME_TITLE), 
                                        PMessageBoxButton.OK,
                                        false);
                                // The Themes tab is abandoned whenever any game window is open.
                                this.tabControl.SelectedIndex = 0;

                            // This resolves the new tab so that lazy content is created.
                            this.ItemToIOptions(this.tabControl.SelectedItem);                              
                                this.tabControl.SelectionChanged += this.tabControl_SelectionChanged; }), System.Windows.Threading.DispatcherPriority.Background);

                            // This return skips the login check for the Themes selection being
                            // rejected.
                            return;
                        }
                        else
                        {
                            this.bCloseWindow = false;
                        }
                    }
                }                    
            }
            else
            {
                this.bCloseWindow = false;
            }

            // If the tab requires the user be logged in, force that to
            // be the case.
            var optionTab = this.ItemToIOptions(this.tabControl.SelectedItem);
            if (optionTab != null && optionTab.RequiredLogin)
            {
                var gameLobby = this.View.GetService<GameLobby>();
                if (gameLobby != null)
                {
                    if (gameLobby.IsConnected && !gameLobby.IsLoggedIn)
                    {
                        // If the user closes the login dialog without logging in, the selection
                        // falls back to the first tab.
                        this.View.GetService<IDialogServices>()
                                    .ShowDialog<UserLoginContent>().AddCloseAction(
                                            () =>
                                                {
                                                    if (!gameLobby.IsLoggedIn)
                                                    {
                                                        this.tabControl.SelectedIndex = 0;
                                                    }
                                                });
                    }
                }
            }
        }
    }
}
