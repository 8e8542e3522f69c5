/*
 * Parameterless delegate kept as its own type, apart from Action.
 */
namespace TORRILOR.Util
{
  public delegate void UIAction();
}
