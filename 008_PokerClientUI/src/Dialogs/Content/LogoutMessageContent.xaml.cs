#pragma warning disable 1591

namespace PokerClient.UI.Dialogs.Content {
    using System;
    using System.Diagnostics;
    using System.Windows;
    using System.Windows.Automation;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    using System.Windows.Ink;
    using System.Windows.Markup;
    using System.Windows.Media.Animation;
    using TORRILOR.Game.Poker;
    using TORRILOR.Localization;
    using TORRILOR.Service;
    using TORRILOR.View;
    using CommonUI.Dialogs.Content;
    using PokerClient.Util;
    
    
    /// <summary>
    /// LogoutMessageContent
    /// </summary>
    public partial class LogoutMessageContent : DialogContentBase {
        
        private System.Windows.Threading.DispatcherTimer _dispatcherTimer;
        
        /// <summary>
        /// LogoutMessageContent Constructor
        /// </summary>
        public LogoutMessageContent() {
            this.InitializeComponent();
            base.Title = new TranslatedText(TranslationId.ConnectionLost);
            txtMessage.Text = new TranslatedText(TranslationId.ConnectionLostMessage, UserInactivityHelper.InactivityTimeoutMin.ToString());
            // The timer closes the dialog with OK after 60 seconds with no user action. The OK
            // button closes with Cancel instead, so the caller can tell a timeout from a user
            // response.
            _dispatcherTimer = new System.Windows.Threading.DispatcherTimer();
            _dispatcherTimer.Tick += DispatcherLogout;
            _dispatcherTimer.Interval = new TimeSpan(0, 0, 60);
            _dispatcherTimer.Start();
        }
        
        private void OkButton_Click(object sender, RoutedEventArgs e) {
            // The timer is stopped and cleared before closing, so a tick already queued cannot
            // close the dialog a second time. The null check makes a repeat call harmless.
            if ((_dispatcherTimer != null)) {
                _dispatcherTimer.Stop();
                _dispatcherTimer = null;
            }
            Close(PDialogResult.Cancel);
        }
        
        private void DispatcherLogout(object sender, EventArgs e) {
            // Same guard as the button: whichever of the click or the tick runs first disarms the
            // other.
            if ((_dispatcherTimer != null)) {
                _dispatcherTimer.Stop();
                _dispatcherTimer = null;
            }
            Close(PDialogResult.OK);
        }
    }
}
