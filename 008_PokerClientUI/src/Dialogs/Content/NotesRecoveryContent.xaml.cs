/*
 * Dialog that recovers player notes for a nickname the user types, prefilled with the current
 * user's nickname. The button handler validates the text and asks PlayerNotesManager to recover
 * notes. It then shows one of several messages under a common title, depending on the returned
 * count.
 */
using System.IO;
using System.Windows;
using System.Windows.Controls;
using TORRILOR.Game.Common;
using TORRILOR.Lobby;
using TORRILOR.Localization;
using TORRILOR.Service;
using TORRILOR.View;
using CommonUI.Dialogs.Content;
using CommonUI.Util;

namespace PokerClient.UI.Dialogs.Content {
  public partial class NotesRecoveryContent : DialogContentBase {
    public NotesRecoveryContent() {
      InitializeComponent();
      this.nameTextBox.Text = Lobby.User.NickName;
    }

    private GameLobby Lobby {
      get { return ServiceLocator.Get<GameLobby>(); }
    }

    private void Button_Click(object sender, RoutedEventArgs e) {
      string name = this.nameTextBox.Text;
      IDialogServices parent = DialogHelper.GetParentDialogService(this);
      TranslatedText titleText = new TranslatedText((TranslationId)1066);
      try {
        // Only an exactly empty string is rejected, so whitespace names still reach the recovery
        // call. After the message, focus returns to the text box.
        if(name == string.Empty) {
          TranslatedText noMatch = new TranslatedText((TranslationId)1067);
          parent.ShowMessage(noMatch, titleText, PMessageBoxButton.OK, true);
          this.nameTextBox.Focus();
          return;
        }
        string fileName;
        int numberOfNotesRecovered = ServiceLocator.Get<PlayerNotesManager>().RecoverNotesUsingNickname(name, out fileName);
        // A positive count reports how many notes were restored. Positive and zero counts both
        // delete the backup file named by the manager.
        if(numberOfNotesRecovered > 0) {
          TranslatedText notes = new TranslatedText((TranslationId)1069, numberOfNotesRecovered, name);
          parent.ShowMessage(notes, titleText, PMessageBoxButton.OK, true);
          // delete backup file after recovery
          if(File.Exists(fileName)) {
            File.Delete(fileName);
          }
        }
        else if(numberOfNotesRecovered == 0) {
          TranslatedText notes;
          notes = new TranslatedText((TranslationId)1070, name);
          parent.ShowMessage(notes, titleText, PMessageBoxButton.OK, true);
          // delete backup file after recovery
          if(File.Exists(fileName)) {
            File.Delete(fileName);
          }
        }
        else {
          // A negative count is shown with the same message as an exception, and the backup file
          // is left in place.
          TranslatedText notes;
          notes = new TranslatedText((TranslationId)1074, name);
          parent.ShowMessage(notes, titleText, PMessageBoxButton.OK, true);
        }
      }
      catch {
        TranslatedText notes;
        notes = new TranslatedText((TranslationId)1074, name);
        parent.ShowMessage(notes, titleText, PMessageBoxButton.OK, true);
      }
    }
  }
}
