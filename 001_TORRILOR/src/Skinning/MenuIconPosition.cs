/*
 * Menu icon placement, with Left as the zero default.
 */
namespace TORRILOR.Skinning
{
  public enum MenuIconPosition
  {
      Left,
      Right
  }
}
