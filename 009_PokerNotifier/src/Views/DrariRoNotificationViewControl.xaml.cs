/*
 * Code-behind for a notification user control. The constructor loads the control's XAML markup,
 * and a mouse-up handler checks for a bound data context and casts it to Notification.
 */
namespace PokerNotifier.Views {
    #region Using Directives

    using PokerNotifier.Model;

    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using System.Windows.Media.Effects;

    #endregion Using Directives

    /// <summary>
    /// Interaction logic for DrariRoNotificationViewControl.xaml.
    /// </summary>
    public partial class DrariRoNotificationViewControl : UserControl {

        #region Init

        public DrariRoNotificationViewControl() {
            InitializeComponent();
        }

        #endregion

        /// <summary>
        /// Wired from the markup. It does nothing when DataContext is null, and the as-cast gives
        /// null rather than throwing when the context is not a Notification.
        /// </summary>
        private void UserControl_MouseUp(object sender, MouseButtonEventArgs e) {
            if (DataContext != null) {
                Notification gold = DataContext as Notification;
            }
        }
    }

}
