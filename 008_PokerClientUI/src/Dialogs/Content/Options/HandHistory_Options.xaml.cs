/*
 * Lets the user choose a hand-history folder through the parent dialog's folder browser, store it
 * in the poker game options, and open that folder.
 */
using System.Windows;
using System.Windows.Controls;
using TORRILOR.Game.Common;
using TORRILOR.Game.Poker;
using TORRILOR.Service;
using TORRILOR.Util;
using CommonUI.Controls;
using CommonUI.Util;

namespace PokerClient.UI.Dialogs.Content.Options
{
    public partial class HandHistory_Options : UserControl
    {
        public HandHistory_Options()
        {
            InitializeComponent();
        }

        private void btnBrowseHHFolder_Click(object sender, RoutedEventArgs e)
        {
            string path = txtBoxHHFolder.Text;
            // The current text seeds the browser and is overwritten only through the out
            // parameter, so a cancelled dialog leaves the options untouched.
            if (DialogHelper.GetParentDialogService(this).BrowseFolderDialog(out path, path))
            {
                ServiceLocator.Get<GameOptionsManager>().CreateProfile<PokerGameOptions>().HandHistroy_DestinationFolder = path;
                // Pulls the value from the binding source back into the text box so it shows the
                // newly stored path.
                txtBoxHHFolder.GetBindingExpression(TextBox.TextProperty).UpdateTarget();
            }
        }

        private void btnOpenHHFolder_Click(object sender, RoutedEventArgs e)
        {
            // Uses whatever the box currently holds.
            FileFolderUtil.ExploreDirectory(txtBoxHHFolder.Text);
        }
    }
}
