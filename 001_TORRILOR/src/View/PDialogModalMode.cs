using TORRILOR.Localization;
using TORRILOR.View;

namespace TORRILOR.View
{
  public enum PDialogModalMode
  {
    // The dialog will be displayed with an inactive owner
    // If no owner is given it will fail.
    None,

    // The dialog will be displayed with an inactive owner
    // If no owner is specified then the popup will be unparented.
    NoneWithOwner,

    // The dialog will be displayed as a modal dialog of the owner.
    Owner,

    // The dialog will be displayed as a modal dialog.
    Application,

    // Modal to the owner window, which is disabled until the dialog closes; the call returns then.
    Modal,

    // Modal to the owner window, shown as its child.
    ModalChild,

    // Modal to the owner window, for a question put to the user.
    ModalUser,

    // Modal to the owner window, whose content is left as it is behind the dialog.
    ModalNoScroll,

    // Modal to the owner window, which is blurred while the dialog is open.
    ModalBlurParent,

    // Modal to the owner window, which is dimmed while the dialog is open.
    DimmedBackground,

    // Modal to the owner window, showing the dialog's own content (progress and the like).
    DialogDisplayContent,

    // Without owner and without blocking.
    Modeless,

    // Owned by the window, without blocking.
    ModelessChild,

    // Application modal: the call waits until the dialog closes.
    System,

    // Application modal: the call waits until the dialog closes.
    ModalSystem
  }
}
