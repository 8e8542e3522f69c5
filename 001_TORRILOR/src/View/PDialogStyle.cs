/*
 * Dialog presentation, either embedded or as a popup.
 */
namespace TORRILOR.View
{
  public enum PDialogStyle
  {
    Embedded,
    Popup
  }
}
