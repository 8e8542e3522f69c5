/*
 * Runs the email-and-password login dialog. On load it restores the last user ID, the checkbox
 * states and the AES-encrypted saved password from the default game options, and it may start a
 * login straight away. DoLogin checks the input and the connection, then sends the credential to
 * the lobby or, when only Flobby is connected, to Flobby, and waits on the request handle. The
 * completion handlers run on the UI thread and re-enable the button. They then either save the
 * options and close with OK, offer account creation on rejected credentials, or show an error.
 */
using System.Security.Policy;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;
using TORRILOR;
using TORRILOR.Localization;
using TORRILOR.Web;
using TORRILOR.Util;
using TORRILOR.View;
using TORRILOR.Lobby;
using TORRILOR.Skinning;
using CommonUI.Dialogs;
using CommonUI.Dialogs.Content;
using CommonUI.Util;
using TORRILOR.Game.Common;
using TORRILOR.Service;

namespace PokerClient.UI.Dialogs.Content
{
   /// <summary>
   /// Interaction logic for DefaultUserLoginContent.xaml
   /// </summary>
   public partial class DefaultUserLoginContent : UserLoginContent
   {
      /// <summary>
      /// The same key is used to encrypt the password in SaveOptions and to decrypt it on load, so
      /// changing it stops previously saved passwords from decrypting.
      /// </summary>
      private const string SHARED_KEY = "SHARED_KEY_PLACEHOLDER";  
      /// <summary>
      /// Holds the pending login request, set by DoLogin; the cancel button cancels it and the
      /// completion handlers receive it as their state.
      /// </summary>
      private LobbyRequestHandle m_LoginRequestHandle;

      public DefaultUserLoginContent()
      {
         InitializeComponent();

         // Create Account is enabled only while a lobby exists and Flobby is not logged in; Forgot
         // Password has no CanExecute handler.
         CommandBindings.Add(new CommandBinding(PokerApplicationCommands.CreateAccount, ExecuteCreateAccount, CanExecuteCreateAccount));
         CommandBindings.Add(new CommandBinding(PokerApplicationCommands.ForgotPassword, ExecuteForgotPassword));
         // The operator name comes from the skin, with an empty string when the skin has no
         // AgeDisclaimerOperatorName.
         txtAgeDisclaimer.Text = (string)new TranslatedText(TranslationId.UI_User_Create_Account_Long_Age_Disclaimer, Skin.Current.GetValue("AgeDisclaimerOperatorName", ""));
      }

      public override bool AllowMultipleInstances
      {
          get { return false; }
      }

      private void CanExecuteCreateAccount(object sender, CanExecuteRoutedEventArgs e)
      {
          GameLobby lobby = ServiceLocator.Get<GameLobby>();
          e.CanExecute = lobby != null && !lobby.IsFlobbyLoggedIn;
      }

      private void ExecuteCreateAccount(object sender, ExecutedRoutedEventArgs e)
      {
          WebLink url = WebViewUtil.GetUrl(SkinUrlPropertyNames.CreateAccount);
          url.Display();
          // Marking the command handled stops the routed command from travelling further up the
          // element tree.
          e.Handled = true;
      }

      private void ExecuteForgotPassword(object sender, ExecutedRoutedEventArgs e)
      {
          WebLink url = WebViewUtil.GetUrl(SkinUrlPropertyNames.ForgotPassword);
          url.Display();
          e.Handled = true;
      }

      private void AutoLoginCheckBox_Checked(object sender, RoutedEventArgs e)
      {
         // Auto login needs a stored password, so checking it also checks Save Password.
         // SavePasswordCheckBox_Unchecked does the reverse, which keeps the two boxes consistent.
         chkSavePassword.IsChecked = true;
      }

      private void CancelLoginButton_Click(object sender, RoutedEventArgs e)
      {
         // No request exists until DoLogin has issued one.
         if (m_LoginRequestHandle != null)
         {
            m_LoginRequestHandle.Cancel();
         }
      }

      private void DoLogin()
      {
          IDialogServices resourceContainer = View.GetService<IDialogServices>();
          // Launch-page skins skip the empty-field checks, because their credentials come from the
          // application's launch-page values further down.
          if (!Skin.Current.HasProperty("URL_LaunchPage"))
          {
              if (string.IsNullOrEmpty(txtEmail.Text))
              {
                  txtEmail.Focus();
                  resourceContainer.ShowMessage(new TranslatedText(TranslationId.UI_User_Must_Enter_Email_Address));
                  return;
              }
              if (string.IsNullOrEmpty(txtPassword.Password))
              {
                  txtPassword.Focus();
                  resourceContainer.ShowMessage(new TranslatedText(TranslationId.UI_User_Must_Enter_Password));
                  return;
              }
          }
         var lobby = ServiceLocator.Get<GameLobby>();
         // With neither the lobby nor Flobby connected, a fresh connection to the host list is
         // started and the user has to press Login again.
         if (!lobby.IsConnected && !lobby.IsFlobbyConnected)
         {
             resourceContainer.ShowMessage(new TranslatedText(TranslationId.UI_User_Check_Network_And_Retry));

             lobby.Disconnect();
             lobby.Connect(TORRILORApplication.Current.LobbyHostList);
             return;
         }

          // The button stays disabled until a completion handler or a catch block re-enables it,
          // which prevents a second request while one is pending.
          loginButton.IsEnabled = false;

          try
          {
              LoginCredential credential = new LoginCredential(txtEmail.Text, txtPassword.Password);
              // Both the text boxes and the credential are overwritten, so SaveOptions and account
              // creation later read the launch-page values from the boxes.
              if (Skin.Current.HasProperty("URL_LaunchPage"))
              {
                  PokerClientTORRILORApplication app = TORRILORApplication.Current as PokerClientTORRILORApplication;
                  txtEmail.Text = app.LaunchPageLoginUser;
                  txtPassword.Password = app.LaunchPageLoginPassword;
                  credential = new LoginCredential(app.LaunchPageLoginUser, app.LaunchPageLoginPassword);
              }

              // The lobby takes precedence; Flobby is used only when the lobby is down but Flobby
              // is up, as the earlier check guarantees.
              if (lobby.IsConnected)
              {
                  m_LoginRequestHandle = ServiceLocator.Get<GameLobby>().Login(credential);
                  // The handle is passed as the callback state, and each completion handler casts
                  // it back to LobbyRequestHandle.
                  m_LoginRequestHandle.Completed.RaiseAsync(new System.Threading.SendOrPostCallback(OnLoginComplete), m_LoginRequestHandle);
              }
              else
              {
                  m_LoginRequestHandle = ServiceLocator.Get<GameLobby>().LoginFlobby(credential);
                  m_LoginRequestHandle.Completed.RaiseAsync(new System.Threading.SendOrPostCallback(OnFlobbyLoginComplete), m_LoginRequestHandle);
              }
              loginProgressCtrl.DisplayAndWait(m_LoginRequestHandle.Completed, new TranslatedText(TranslationId.UI_User_Logging_In));
          }
          catch (LobbyConnectionException ex)
          {
              // Either failure restores the button: a connection failure asks for a network check,
              // and any other LobbyException reports rejected credentials.
              loginButton.IsEnabled = true;
              resourceContainer.ShowMessage(new TranslatedText(TranslationId.UI_User_Check_Network_And_Retry));
              Log.Error(ex, null, null);
          }
          catch (LobbyException ex)
          {
              loginButton.IsEnabled = true;
              resourceContainer.ShowMessage(new TranslatedText(TranslationId.UI_Login_Credentials_Not_Accepted));
              Log.Error(ex, null, null);
          }
      }
      
      private void LoginButton_Click(object sender, RoutedEventArgs e)
      {
         DoLogin();
      }

      /// <summary>
      /// Continues the Flobby flow after a reconnect. A cancelled handle is ignored, an error or a
      /// still-disconnected lobby shows the error, and otherwise account creation runs.
      /// </summary>
      private void OnConnectionCompleted(object state)
      {
         GameLobby lobby = ServiceLocator.Get<GameLobby>();
         LobbyRequestHandle handle = (LobbyRequestHandle)state;

         if (handle.IsCanceled)
            return;

         if (handle.IsError || !lobby.IsConnected)
         {
            ShowLobbyConnectionError(handle);
            return;
         }

         CreateAccountAndLogin();
      }

      private void ShowLobbyConnectionError(LobbyRequestHandle handle)
      {
          // After the user closes the error, the follow-up is queued at Background priority:
          // normal skins refocus the password and select it for retyping, while launch-page skins
          // cancel the dialog.
          View.GetService<IDialogServices>().ShowError(ErrorFormatUtil.FormatMessage(handle), false).AddCloseAction(() =>
         {
            DispatcherHelper.BeginInvoke(Dispatcher, new Action(() => 
            {
                if (!Skin.Current.HasProperty("URL_LaunchPage"))
                {
                    txtPassword.Focus();
                    txtPassword.SelectAll();
                }
                else
                {
                    Close(PDialogResult.Cancel);
                }
            }), DispatcherPriority.Background);
         });
      }

      private void CreateAccountAndLogin()
      {
         // The result is read right after the modal ShowDialog call; OK retries DoLogin with the
         // same boxes, and any other result cancels this dialog.
         IDialogServices uiStrings = View.GetService<IDialogServices>();

         CreateAPIPartnerAccountContent content = new CreateAPIPartnerAccountContent(new LoginCredential(txtEmail.Text, txtPassword.Password));
         uiStrings.ShowDialog(content, PDialogModalMode.Modal);
         if (content.DialogContentResult == PDialogResult.OK)
         {
            DoLogin();
         }
         else
         {
            Close(PDialogResult.Cancel);
         }
      }

      // This is where the UI is aware that we are connected to flobby
      //
      [UISynchronizationRequired]
      private void OnFlobbyLoginComplete(object state)
      {
          IDialogServices view = View.GetService<IDialogServices>();
          GameLobby lobby = View.GetService<GameLobby>();
          LobbyRequestHandle handle = (LobbyRequestHandle)state;

          loginButton.IsEnabled = true;

          if (handle.IsError)
          {
              // Flobby rejecting the credentials leads to account creation, but the lobby must be
              // connected first, so OnConnectionCompleted continues the flow once the connection
              // finishes.
              if (handle.LastErrorCode == LobbyErrorCode.InvalidLoginCredentials)
              {
                  if (lobby.IsConnected == false)
                  {
                      LobbyRequestHandle loginRequestHandle = ServiceLocator.Get<GameLobby>().Connect(TORRILORApplication.Current.LobbyHostList);
                      DebugUtil.AssertNotNull(loginRequestHandle);

                      loginRequestHandle.Completed.RaiseAsync(new System.Threading.SendOrPostCallback(OnConnectionCompleted), loginRequestHandle);
                      return;
                  }
                  else
                  {
                      System.Diagnostics.Debug.Assert(lobby.IsConnected && !lobby.IsLoggedIn);
                      CreateAccountAndLogin();
                      return;
                  }
              }

              // Any other error code shows the formatted error with the usual focus-or-cancel
              // follow-up.
              ShowLobbyConnectionError(handle);
              return;
          }

          // Options are saved only once Flobby confirms the login; with no error the dialog closes
          // with OK either way.
          if (lobby.IsFlobbyLoggedIn)
          {
              // The login worked, let's save 
              SaveOptions();
          }
          else
          {
              Log.Warning("unexpected login fail - but no error or exception?");
          }

          Close(PDialogResult.OK);
      }

      // This is where the UI is aware hat we are connected to Lobby
      //
      [UISynchronizationRequired]
      private void OnLoginComplete(object state)
      {
          IDialogServices dialogServices = View.GetService<IDialogServices>();
          GameLobby lobby = View.GetService<GameLobby>();
          LobbyRequestHandle handle = (LobbyRequestHandle)state;

          loginButton.IsEnabled = true;

          if (handle.IsError)
          {
              // Same account-creation offer as CreateAccountAndLogin; this request went to an
              // already connected lobby, so no reconnect is attempted.
              if (handle.LastErrorCode == LobbyErrorCode.InvalidLoginCredentials)
              {
                  CreateAPIPartnerAccountContent content = new CreateAPIPartnerAccountContent(new LoginCredential(txtEmail.Text, txtPassword.Password));
                  dialogServices.ShowDialog(content, PDialogModalMode.Modal);
                  if (content.DialogContentResult == PDialogResult.OK)
                  {
                      DoLogin();
                  }
                  else
                  {
                      Close(PDialogResult.Cancel);
                  }

                  return;
              }

              // Same deferred follow-up as ShowLobbyConnectionError, queued after the error is
              // closed.
              dialogServices.ShowError(ErrorFormatUtil.FormatMessage(handle), false).AddCloseAction(() =>
              {
                  DispatcherHelper.BeginInvoke(Dispatcher, new Action(() =>
                  {
                      if (!Skin.Current.HasProperty("URL_LaunchPage"))
                      {
                          txtPassword.Focus();
                          txtPassword.SelectAll();
                      }
                      else
                      {
                          Close(PDialogResult.Cancel);
                      }
                  }), DispatcherPriority.Background);
              });

              return;
          }

          // Ensure we have logged in before saving the password
          //
          if (lobby.IsLoggedIn)
          {
              // The login worked, let's save 
              SaveOptions();
          }
          else
          {
              Log.Warning("unexpected login fail - but no error or exception?");
          }

          Close(PDialogResult.OK);
      }

      private void SaveOptions()
      {
         // Called only after a confirmed login; it writes the login state into the default options
         // and flushes them.
         var options = ServiceLocator.Get<GameOptionsManager>().Default;
         DebugUtil.AssertNotNull(options);

         options.User.LastUserID = txtEmail.Text;
         // A null (indeterminate) checkbox counts as unchecked.
         options.User.AutoLogin = chkAutoLogin.IsChecked ?? false;
         options.User.SavePassword = chkSavePassword.IsChecked ?? false;

         // The password is stored encrypted only if either box is checked; otherwise any earlier
         // stored password is replaced with an empty string.
         if (options.User.AutoLogin || options.User.SavePassword)
         {
            options.User.LastUserPassword = Crypto.EncryptStringAES(txtPassword.Password, SHARED_KEY);
         }
         else
         {
            options.User.LastUserPassword = string.Empty;
         }

         options.Flush();
      }

      private void SavePasswordCheckBox_Unchecked(object sender, RoutedEventArgs e)
      {
         chkAutoLogin.IsChecked = false;
      }

      private void UserControl_Loaded(object sender, RoutedEventArgs e)
      {
          // Launch-page skins log in at once with the application's credentials and skip restoring
          // the saved options.
          if (Skin.Current.HasProperty("URL_LaunchPage"))
          {
              DoLogin();
              return;
          }

         var options = ServiceLocator.Get<GameOptionsManager>().Default;
         DebugUtil.AssertNotNull(options);

         txtEmail.Text = options.User.LastUserID;

         // Only the checkboxes are forced off here; the restore below reads the stored options,
         // not the boxes.
         if ( Skin.Current.GetValue<bool>("AutoLoginVisible", true) )
         {
            chkSavePassword.IsChecked = options.User.SavePassword;
            chkAutoLogin.IsChecked = options.User.AutoLogin;
         }
         else
         {
            chkSavePassword.IsChecked = false;
            chkAutoLogin.IsChecked = false;
         }

         // Restoring needs a stored password, a stored user ID and the SavePassword option all
         // present.
         if (!string.IsNullOrEmpty(options.User.LastUserPassword) && !string.IsNullOrEmpty(options.User.LastUserID) && options.User.SavePassword)
         {
            txtPassword.Password = Crypto.DecryptStringAES(options.User.LastUserPassword, SHARED_KEY);

            // When decryption yields nothing and the stored value is under 15 characters, the
            // stored value is used as the password as it is; for example, an 8-character value
            // that fails to decrypt goes straight into the box.
            if (string.IsNullOrEmpty(txtPassword.Password) && options.User.LastUserPassword.Length < 15)
            {
               txtPassword.Password = options.User.LastUserPassword;
            }

            // Auto login depends on the restored password, so it can only start inside this
            // branch.
            if (options.User.AutoLogin)
            {
               DoLogin();
            }
         }
         // Focus goes to the email box when no user was remembered, otherwise to the password box
         // with its text selected.
         if (string.IsNullOrEmpty(txtEmail.Text))
         {
            txtEmail.Focus();
         }
         else
         {
            txtPassword.Focus();
            txtPassword.SelectAll();
         }
      }
   }
}
