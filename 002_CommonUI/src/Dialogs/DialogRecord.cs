using System.Windows;

using TORRILOR.View;

namespace CommonUI.Dialogs
{
    /// <summary>
    /// A dialog a window has open: the window showing it (a popup, or the owner itself when the
    /// dialog is embedded), its content and how it was shown.
    /// </summary>
    public class DialogRecord
    {
        /// <summary>
        /// Records a dialog.
        /// </summary>
        public DialogRecord(Window window, IDialogContent content, PDialogModalMode mode, bool embedded)
        {
            Window = window;
            Content = content;
            Mode = mode;
            IsEmbedded = embedded;
        }

        /// <summary>The window the dialog is shown in.</summary>
        public Window Window { get; private set; }

        /// <summary>The dialog's content.</summary>
        public IDialogContent Content { get; private set; }

        /// <summary>How the dialog was shown.</summary>
        public PDialogModalMode Mode { get; private set; }

        /// <summary>True when the dialog is shown inside its owner instead of in a popup.</summary>
        public bool IsEmbedded { get; private set; }
    }
}
