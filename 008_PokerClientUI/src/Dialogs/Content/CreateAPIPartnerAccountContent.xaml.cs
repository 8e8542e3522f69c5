namespace PokerClient.UI.Dialogs.Content
{
    using System;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using TORRILOR.Lobby;
    using TORRILOR.Localization;
    using TORRILOR.Util;
    using TORRILOR.Service;
    using TORRILOR.Skinning;
    using TORRILOR.View;

    using CommonUI.Dialogs.Content;

    /// <summary>
    /// Interaction logic for CreateAPIPartnerAccountContent.xaml
    /// </summary>
    public partial class CreateAPIPartnerAccountContent : DialogContentBase
    {
        /// <summary>
        /// The login credentials that we were sent with
        /// </summary>
        private LoginCredential m_LoginDetails;

        /// <summary>
        /// Initializes a new instance of the <see cref="CreateAPIPartnerAccountContent"/> class. 
        /// Initializes an instance of the CreateAPIPartnerAccountContent class.
        /// </summary>
        /// <param name="loginDetails">The login credentials that we are sent through.</param>
        public CreateAPIPartnerAccountContent(LoginCredential loginDetails)
        {
            m_LoginDetails = loginDetails;

            //// Call InitializeComponent
            this.InitializeComponent();
            this.tbLabel.Text = (string)new TranslatedText(TranslationId.CreateAccountLabel, TORRILOR.Skinning.Skin.Current.ApplicationTitle);
        }

        /// <summary>
        /// The OK handler.
        /// </summary>
        /// <param name="sender">The button that was pressed.</param>
        /// <param name="e">The event arguments.</param>
        private void btnOk_Click(object sender, RoutedEventArgs e)
        {
            // Clears any earlier error before the checks run again.
            this.SetErrorMessage(new TranslatedText(TranslationId.EmptyString));

            // As we are using Basic Toggle here we need to trim the nickname
            if (!string.IsNullOrEmpty(this.txtScreenName.Text))
            {
                // Trimming writes back into the box, so the length check and the server requests
                // all see the trimmed nickname.
                this.txtScreenName.Text = this.txtScreenName.Text.Trim();
            }

            // Check the nickname is large enough
            if (this.txtScreenName.Text.Length < 5)
            {
                this.SetErrorMessage(new TranslatedText(TranslationId.TextCheckingNicknameLength, this.txtScreenName.Text));
                return;
            }

            // Check to see that the nickname is OK
            LobbyRequestHandle handle = null;
            IsNickNameUniqueResult resultArgs;
            GameLobby lobby = ServiceLocator.Get<GameLobby>();
            // The dialog service is fetched now because the account-creation errors below are
            // shown as separate messages.
            IDialogServices dialogs = this.View.GetService<IDialogServices>();

            ////start lobby service operation
            handle = lobby.IsNickNameUnique(this.txtScreenName.Text, out resultArgs);

            // This blocks the calling thread for up to 10 seconds waiting for the lobby reply. A
            // timeout is reported as a send failure, not as a nickname in use.
            if (!SyncUtil.WaitOne(handle.Completed, TimeSpan.FromSeconds(10), false))
            {
                //// Nothing was received....lobby request probably timed out
                this.SetErrorMessage(new TranslatedText(TranslationId.OperationFailedSendRequest));
                return;
            }

            //// lobby request completed
            if (handle.IsError || !resultArgs.Result)
            {
                this.SetErrorMessage(new TranslatedText(TranslationId.TextCreateAccountNickNameInUse, this.txtScreenName.Text));
                return;
            }

            DateTime now = DateTime.Now;
            // The date sent with the new account is 20 days before today, so on 25/03 it is 05/03.
            // Both dates are logged in dd/MM/yyyy with the invariant culture.
            DateTime mod = now - TimeSpan.FromDays(20.0);
            Log.Info(string.Format("Create Basic Account Dates (Now: {0} - Mod: {1})", now.ToString("dd/MM/yyyy", System.Globalization.CultureInfo.InvariantCulture), mod.ToString("dd/MM/yyyy", System.Globalization.CultureInfo.InvariantCulture)));

            // The account is created with the checked nickname, two empty strings and the
            // backdated date.
            handle = lobby.CreateBasicAccount(this.m_LoginDetails, this.txtScreenName.Text, string.Empty, string.Empty, mod, false, -1);

            // Creation gets a longer wait of 35 seconds, on the same blocking terms as the
            // nickname check.
            if (!SyncUtil.WaitOne(handle.Completed, TimeSpan.FromSeconds(35), false))
            {
                //// Nothing was received....lobby request probably timed out
                this.SetErrorMessage(new TranslatedText(TranslationId.OperationFailedSendRequest));
                return;
            }

            if (handle.IsError)
            {
                switch (handle.LastErrorCode)
                {
                    // Only the ban is shown inline in the error text. The other failures open a
                    // separate message and leave this dialog open.
                    case LobbyErrorCode.ErrLoginFailed:
                        //// Password modal behavior - We're sending blank passwords
                        dialogs.ShowMessage(new TranslatedText(TranslationId.ResetIncorrectPassword));
                        break;

                    case LobbyErrorCode.PROFILE_CREDENTIAL_USERNAME_UNAVAILABLE:
                        dialogs.ShowMessage(new TranslatedText(TranslationId.ResetAccountProblem));
                        break;

                    case LobbyErrorCode.ErrLoginBlocked:
                        //// We cannot create an account because we are blocked from doing so
                        this.SetErrorMessage(new TranslatedText(TranslationId.TextCreateAccountTooBanned));
                        break;

                    default:
                        dialogs.ShowMessage(new TranslatedText(TranslationId.TextCreateAccountFailed, handle.LastErrorDetails));
                        break;
                }

                return;
            }

            //// User has been created
            dialogs.ShowMessage(new TranslatedText(TranslationId.PromotionAccountCreated, TORRILOR.Skinning.Skin.Current.ApplicationTitle));
            this.Close(PDialogResult.OK);
        }

        /// <summary>
        /// Called when the DialogContentBase is loaded.
        /// </summary>
        /// <param name="sender">The visible part of the build.</param>
        /// <param name="e">The event arguments.</param>
        private void DialogContentBase_Loaded(object sender, RoutedEventArgs e)
        {
            // Moves focus to the nickname box when the dialog loads so the user can type at once.
            if (this.txtScreenName != null)
            {
                this.txtScreenName.Focus();
            }
        }

        /// <summary>
        /// Sets the error message.
        /// </summary>
        /// <param name="text">The text to set.</param>
        private void SetErrorMessage(TranslatedText text)
        {
            // Every error also puts focus back on the nickname box so the user can correct it.
            this.txtError.Text = text.ToString();
            this.txtScreenName.Focus();
        }
    }
}
