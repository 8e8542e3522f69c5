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
    public class LogoutMessageContent : DialogContentBase, System.Windows.Markup.IComponentConnector {
        
        private System.Windows.Threading.DispatcherTimer _dispatcherTimer;
        
        internal System.Windows.Controls.TextBlock txtMessage;
        
        private bool _contentLoaded;
        
        /// <summary>
        /// LogoutMessageContent Constructor
        /// </summary>
        public LogoutMessageContent() {
            this.InitializeComponent();
            base.Title = new TranslatedText(TranslationId.ConnectionLost);
            txtMessage.Text = new TranslatedText(TranslationId.ConnectionLostMessage, UserInactivityHelper.InactivityTimeoutMin.ToString());
            _dispatcherTimer = new System.Windows.Threading.DispatcherTimer();
            _dispatcherTimer.Tick += DispatcherLogout;
            _dispatcherTimer.Interval = new TimeSpan(0, 0, 60);
            _dispatcherTimer.Start();
        }
        
        private void OkButton_Click(object sender, RoutedEventArgs e) {
            if ((_dispatcherTimer != null)) {
                _dispatcherTimer.Stop();
                _dispatcherTimer = null;
            }
            Close(PDialogResult.Cancel);
        }
        
        private void DispatcherLogout(object sender, EventArgs e) {
            if ((_dispatcherTimer != null)) {
                _dispatcherTimer.Stop();
                _dispatcherTimer = null;
            }
            Close(PDialogResult.OK);
        }
        
        /// <summary>
        /// InitializeComponent
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
        public void InitializeComponent() {
            if (_contentLoaded) {
                return;
            }
            _contentLoaded = true;
            System.Uri resourceLocater = new System.Uri("/PokerClient;component/ui/dialogs/content/logoutmessagecontent.xaml", System.UriKind.Relative);
            
            System.Windows.Application.LoadComponent(this, resourceLocater);
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        void System.Windows.Markup.IComponentConnector.Connect(int connectionId, object target) {
            switch (connectionId)
            {
            case 1:
            this.txtMessage = ((System.Windows.Controls.TextBlock)(target));
            return;
            case 2:
            ((CommonUI.Controls.SkinButton)(target)).Click += new System.Windows.RoutedEventHandler(this.OkButton_Click);
            return;
            }
            this._contentLoaded = true;
        }
    }
}
