/*
 * Parameterless void delegate, not interchangeable with System.Action despite the same shape.
 */
namespace TORRILOR.Util
{
  public delegate void Action();
}
