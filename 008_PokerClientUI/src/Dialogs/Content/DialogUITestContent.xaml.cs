/*
 * Dialog content with no behaviour of its own: the constructor only loads the markup-defined
 * layout through InitializeComponent.
 */
using System.Windows;
using System.Windows.Controls;
using TORRILOR.Localization;
using TORRILOR.Service;
using TORRILOR.Skinning;
using CommonUI.Dialogs.Content;
using CommonUI.Util;
using PokerClient.UI.Dialogs.Content;


namespace PokerClient.UI.Dialogs.Content {
  public partial class DialogUITestContent : DialogContentBase {
    public DialogUITestContent() {

      InitializeComponent();

    }

  }
}
