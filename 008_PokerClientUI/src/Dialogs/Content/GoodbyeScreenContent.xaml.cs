/*
 * Closing dialog that shows one of two messages and button groups, depending on whether the user
 * is logged in. It records which button was pressed as an integer Result before closing. Every
 * button closes with PDialogResult.OK, so the caller must read Result after the dialog closes to
 * tell the choices apart: 0 Yes, 1 No, 2 view status, 3 log in, 4 join now.
 */
using System.Windows;
using System.Windows.Controls;
using TORRILOR.Localization;
using TORRILOR.Service;
using TORRILOR.Skinning;
using CommonUI.Dialogs.Content;
using CommonUI.Util;
using TORRILOR.Lobby;
using TORRILOR.View;

namespace PokerClient.UI.Dialogs.Content {

  public partial class GoodbyeScreenContent : DialogContentBase {
    public bool IsUserLoggedIn { get; set; }
    public int Result{ get; set; }
    public GoodbyeScreenContent(bool logged) {
      this.IsUserLoggedIn = logged;
      // Defaulting to 1, the No value, means a dialog closed without any button press reports the
      // same as No.
      this.Result = 1;
      InitializeComponent();

      if(IsUserLoggedIn) {
        this.msgText.Text = new TranslatedText((TranslationId)1514).ToString();
        this.userNotLoggedStack.Visibility = Visibility.Collapsed;
        this.userLoggedStack.Visibility = Visibility.Visible;
      } else {
        this.msgText.Text = new TranslatedText((TranslationId)1515, Skin.Current.ApplicationTitle).ToString();
        this.userNotLoggedStack.Visibility = Visibility.Visible;
        this.userLoggedStack.Visibility = Visibility.Collapsed;
      }


      GameLobby gameLobby = ServiceLocator.Get<GameLobby>();
      this.Title = Skin.Current.ApplicationTitle;
    }

    private void yesButton_Click(object sender, RoutedEventArgs e) {
      this.Result = 0;
      this.Close(PDialogResult.OK);
    }

    private void noButton_Click(object sender, RoutedEventArgs e) {
      this.Result = 1;
      // When the lobby is enabled but nobody is logged in, No is reported as 3, the same code as
      // the log-in button.
      if(GameLobby.FromService.IsFlobbyEnabled && !GameLobby.FromService.IsLoggedIn) {
        this.Result = 3;
      }
      this.Close(PDialogResult.OK);
    }

    private void viewStatusButton_Click(object sender, RoutedEventArgs e) {
      this.Result = 2;
      this.Close(PDialogResult.OK);
    }

    private void logInButton_Click(object sender, RoutedEventArgs e) {
      this.Result = 3;
      this.Close(PDialogResult.OK);
    }

    private void joinNowButton_Click(object sender, RoutedEventArgs e) {
      this.Result = 4;
      this.Close(PDialogResult.OK);
    }
  }

}
