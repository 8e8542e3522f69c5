/*
 * Show options, including showing the view without activating it.
 */
namespace TORRILOR.View
{
  public enum GameViewShowMode
  {
    None,
    Show,
    ShowNoActivate,  
  }
}
