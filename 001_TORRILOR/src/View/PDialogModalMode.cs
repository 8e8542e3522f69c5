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
    Application
  }
}
