/*
 * Shows a bankroll protection notice whose text, and whether it offers a disable option, depend on
 * two flags the caller must set before the dialog loads. Each button or the link runs its
 * application command, if it has one, and then closes the dialog with OK, so the result never
 * tells the caller which one was used.
 */
using System.Windows;
using System.Windows.Controls;
using TORRILOR.View;
using CommonUI.Dialogs.Content;

namespace PokerClient.UI.Dialogs.Content
{
    /// <summary>
    /// Interaction logic for BankrollProtection.xaml
    /// </summary>
    public partial class BankrollProtectionDlg : DialogContentBase
    {
        public bool IsForced { get; set; }
        public bool IsTournament { get; set; }

        public BankrollProtectionDlg()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Exactly one of four texts is made visible, chosen by the IsForced and IsTournament pair;
        /// for example, IsForced true with IsTournament false shows the forced ring text and hides
        /// the disable button.
        /// </summary>
        private void Dialog_Loaded(object sender, RoutedEventArgs e)
        {
            if (IsForced && IsTournament)
            {
                textForcedActiveTour.Visibility = Visibility.Visible;
                // Hidden rather than Collapsed keeps the button's layout space, so the dialog's
                // size does not change.
                disableButton.Visibility = Visibility.Hidden;
                return;
            }
            if (IsForced && !IsTournament)
            {
                textForcedActiveRing.Visibility = Visibility.Visible;
                disableButton.Visibility = Visibility.Hidden;
                return;
            }
            if (!IsForced && IsTournament)
            {
                textActiveTour.Visibility = Visibility.Visible;
                disableButton.Visibility = Visibility.Visible;
                return;
            }
            if (!IsForced && !IsTournament)
            {
                textActiveRing.Visibility = Visibility.Visible;
                disableButton.Visibility = Visibility.Visible;
                return;
            }
        }

        private void Hyperlink_Click(object sender, RoutedEventArgs e)
        {
            PokerApplicationCommands.DisplayBankrollProtection.Execute(null, null);
            Close(PDialogResult.OK);
        }

        private void CloseButton_Click(object sender, RoutedEventArgs e)
        {
            Close(PDialogResult.OK);
        }

        private void DisableButton_Click(object sender, RoutedEventArgs e)
        {
            PokerApplicationCommands.DisableBankrollProtection.Execute(null, null);
            Close(PDialogResult.OK);
        }
    }
}
