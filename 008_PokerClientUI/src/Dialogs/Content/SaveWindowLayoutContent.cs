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
    using TORRILOR.Localization;
    using TORRILOR.Service;
    using TORRILOR.View;
    using CommonUI.Dialogs.Content;
    using CommonUI.Service;
    
    
    /// <summary>
    /// SaveWindowLayoutContent
    /// </summary>
    public class SaveWindowLayoutContent : DialogContentBase, System.Windows.Markup.IComponentConnector {
        
        internal System.Windows.Controls.TextBox txtLayoutName;
        
        private bool _contentLoaded;
        
        /// <summary>
        /// SaveWindowLayoutContent Constructor
        /// </summary>
        public SaveWindowLayoutContent() {
            this.InitializeComponent();
        }
        
        private void btnCancel_Click(object sender, RoutedEventArgs e) {
            Close(PDialogResult.Cancel);
        }
        
        private void btnSave_Click(object sender, RoutedEventArgs e) {
            var dialogService = View.GetService<IDialogServices>();
            if (string.IsNullOrEmpty(txtLayoutName.Text)) {
                dialogService.ShowMessage(new TranslatedText(TranslationId.OutgoingTransferCancelPrompt, "Layout Name is Empty"));
            }
            else {
                var windowLayoutService = ServiceLocator.Get<WindowLayoutService>();
                windowLayoutService.SaveLayout(txtLayoutName.Text);
                Close(PDialogResult.OK);
            }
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
            System.Uri resourceLocater = new System.Uri("/PokerClient;component/ui/dialogs/content/savewindowlayoutcontent.xaml", System.UriKind.Relative);
            
            System.Windows.Application.LoadComponent(this, resourceLocater);
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        void System.Windows.Markup.IComponentConnector.Connect(int connectionId, object target) {
            switch (connectionId)
            {
            case 1:
            this.txtLayoutName = ((System.Windows.Controls.TextBox)(target));
            return;
            case 2:
            ((System.Windows.Controls.Button)(target)).Click += new System.Windows.RoutedEventHandler(this.btnSave_Click);
            return;
            case 3:
            ((System.Windows.Controls.Button)(target)).Click += new System.Windows.RoutedEventHandler(this.btnCancel_Click);
            return;
            }
            this._contentLoaded = true;
        }
    }
}
