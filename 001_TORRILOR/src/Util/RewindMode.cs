/*
 * Rewind policy of none, try or always, with None as zero.
 */
namespace TORRILOR.Util
{
  public enum RewindMode
  {
    None,
    Try,
    Always
  }
}
