using System.Windows;

using CommonUI.Dialogs;
using CommonUI.Windows;
using TORRILOR.View;
using PokerClient;

namespace PokerClient.UI.Dialogs 
{
    /// <summary>
    /// Pop-up dialog box that packages everything appropriately
    /// before passing to the dialog box.
    /// </summary>
    public class GamePopUpDialog : PopupDialog
    {
        // static //////////////////////////////////////////////
        static GamePopUpDialog()
        {
            // Without this override the dialog would use PopupDialog's default style, not a
            // template keyed to GamePopUpDialog.
            DefaultStyleKeyProperty.OverrideMetadata(
                typeof(GamePopUpDialog),
                new FrameworkPropertyMetadata(typeof(GamePopUpDialog)));
        }

        public GamePopUpDialog() : base()
        {
            // The handlers object is not stored here; its constructor is relied on to attach
            // itself to this dialog.
            DefaultCommandHandlers handlers = new DefaultCommandHandlers(this);
        }
    }
}
