/*
 * Fills a low-balance warning dialog with one of three sets of five translated texts. Clicking its
 * button sends the user to the cashier deposit. The login case picks a zero-balance or a
 * low-balance set, and the lobby case ignores isZeroBalance. Every set inserts the current user's
 * nickname into the first line.
 */
using TORRILOR;
using TORRILOR.Localization;
using TORRILOR.Service;
using TORRILOR.View;
using CommonUI.Dialogs.Content;
using LobbyApp = TORRILOR.Lobby.GameLobby;

namespace PokerClient.UI.Dialogs.Content
{
    /// <summary>
    /// Interaction logic for WarningLowBalanceContent.xaml
    /// </summary>
    public partial class WarningLowBalanceContent : DialogContentBase
    {
        #region constructor

        public WarningLowBalanceContent(bool onLogin, bool isZeroBalance)
        {
            InitializeComponent();

            // The title is the same for all three variants.
            this.Title =
                new TranslatedText(TranslationId.ResourceLowBalanceWarningTotalChipsTitle);

            // isZeroBalance only matters when onLogin is true. For example, (true, true) shows the
            // zero-balance get-chips texts, (true, false) the login low-balance texts, and (false,
            // either) the in-lobby texts.
            if (onLogin)
            {
                if(isZeroBalance)
                {
                    // The nickname is read from the lobby service's current user, so the lobby
                    // service must have a user when this dialog is built.
                    this.txtNickName.Text =
                        new TranslatedText(TranslationId.BalanceZero,
                                           LobbyApp.FromService.User.NickName);
                    this.txtLowfunds.Text =
                        new TranslatedText(TranslationId.GetChipsOnLogin);
                    this.txtLowfunds2.Text =
                        new TranslatedText(TranslationId.GetChipsSelectBetween);
                    this.txtDescription.Text =
                        new TranslatedText(TranslationId.GetChips);
                    this.txtDescription2.Text =
                        new TranslatedText(TranslationId.GetChipsPlay); 
                }
                else
                {
                    this.txtNickName.Text =
                        new TranslatedText(TranslationId.ResourceLowBalanceWarningTotalChipsMessage1,
                                           LobbyApp.FromService.User.NickName);
                    this.txtLowfunds.Text =
                        new TranslatedText(TranslationId.ResourceLowBalanceWarningTotalChipsMessage3);
                    this.txtLowfunds2.Text =
                        new TranslatedText(TranslationId.ResourceLowBalanceWarningTotalChipsMessage4); 
                    this.txtDescription.Text =
                        new TranslatedText(TranslationId.ResourceLowBalanceWarningTotalChipsMessage7);
                    this.txtDescription2.Text =
                        new TranslatedText(TranslationId.ResourceLowBalanceWarningTotalChipsMessage8);                 
                }
            }
            else
            {
                this.txtNickName.Text =
                    new TranslatedText(TranslationId.ResourceLowBalanceWarningInLobbyTitle1,
                                       LobbyApp.FromService.User.NickName);
                this.txtLowfunds.Text =
                    new TranslatedText(TranslationId.ResourceLowBalanceWarningInLobbyMessage1);
                this.txtLowfunds2.Text =
                    new TranslatedText(TranslationId.ResourceLowBalanceWarningInLobbyMessage2);
                this.txtDescription.Text =
                    new TranslatedText(TranslationId.ResourceLowBalanceWarningInLobbyMessage5);
                this.txtDescription2.Text =
                    new TranslatedText(TranslationId.ResourceLowBalanceWarningInLobbyMessage6);
            }
        }

        #endregion

        #region event-handler

        /// <summary>
        /// Runs the cashier deposit command with null parameter and target first, then closes the
        /// dialog with OK.
        /// </summary>
        private void ButtonBase_OnClick(object sender, System.Windows.RoutedEventArgs e)
        {
            PokerApplicationCommands.DisplayCashierDeposit.Execute(null, null);
            Close(PDialogResult.OK);
        }

        #endregion
    }
}
