/*
 * Handles the links in a tournament pop-up notification. Each link handler passes the click to the
 * bound Notification's OnUserClickedNotification and then closes the window hosting the control.
 * The details link sends EventArgs.Empty, while the calendar link sends TournamentPopupEventArgs
 * with OpenCalendar. A mouse-up handler also checks the data context.
 */
namespace PokerNotifier.Views {
    #region Using Directives

    using PokerNotifier.Model;
    using PokerNotifier.IO;

    using TORRILOR.Localization;

    using System;
    using System.Windows;
    using System.Windows.Controls;

    using System.Windows.Input;

    #endregion Using Directives

    /// <summary>
    /// Interaction logic for TournamentPopupNotificationViewControl.xaml.
    /// </summary>
    public partial class TournamentPopupNotificationViewControl : UserControl {

        #region Init

        public TournamentPopupNotificationViewControl() {
            InitializeComponent();
        }

        #endregion

        private void UserControl_MouseUp(object sender, MouseButtonEventArgs e) {
            if (DataContext != null) {
                Notification popup = DataContext as Notification;
            }
        }

        /// <summary>
        /// Nothing happens unless the data context is a Notification. Window.GetWindow gives null
        /// when the control is not inside a window, and the close is then skipped.
        /// </summary>
        private void DetailsLink_Click(object sender, RoutedEventArgs e) {
            if (DataContext != null && DataContext is Notification) {
                Notification not = (Notification)DataContext;

                // First send the appropriate response.
                not.OnUserClickedNotification(sender, EventArgs.Empty);

                // Then close the window
                Window window = Window.GetWindow(this);
                if (window != null) {
                    window.Close();
                }
            }
        }

        /// <summary>
        /// Same order as DetailsLink_Click: the notification responds first, while the window still
        /// exists, and only then is the window closed.
        /// </summary>
        private void CalendarLink_Click(object sender, RoutedEventArgs e) {
            if (DataContext != null && DataContext is Notification) {
                Notification not = (Notification)DataContext;

                // First send the appropriate response.
                not.OnUserClickedNotification(sender, new TournamentPopupEventArgs(TournamentPopupEventArgs.ClickDetails.OpenCalendar));

                // Then close the window
                Window window = Window.GetWindow(this);
                if (window != null) {
                    window.Close();
                }
            }
        }
    }
}
