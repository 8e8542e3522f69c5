/*
 * Dialog outcomes; Cancel is zero, so an unset result reads Cancel.
 */
using TORRILOR.Localization;
using TORRILOR.View;

namespace TORRILOR.View
{
  public enum PDialogResult
  {
    Cancel,
    OK,
    Yes,
    No,
    None,
    Retry
  }
}
