/*
 * Dialog content whose code-behind does nothing beyond building its markup-defined layout with
 * InitializeComponent in the constructor.
 */
using System.Windows;
using System.Windows.Controls;
using TORRILOR.Localization;
using TORRILOR.Lobby;
using TORRILOR.Service;
using TORRILOR.Skinning;
using CommonUI.Dialogs.Content;
using CommonUI.Util;
using System.Security.Cryptography;
using TORRILOR.Util;
using PokerClient.UI.Dialogs.Content;

namespace PokerClient.UI.Dialogs.Content {
  public partial class FirstTimeContent : DialogContentBase {
    public FirstTimeContent() {



      InitializeComponent();
    }

  }
}
