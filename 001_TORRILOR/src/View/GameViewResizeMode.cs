/*
 * How a game view may be resized, from no resizing to resizing with a grip.
 */
namespace TORRILOR.View
{
  public enum GameViewResizeMode
  {
    NoResize,
    CanMinimize,
    CanResize,
    CanResizeWithGrip,
  }
}
