/*
 * Game view size, Normal or Mini, with Normal as the zero default.
 */
namespace TORRILOR.View
{
  public enum GameViewSize
  {
    Normal,
    Mini
  }
}
