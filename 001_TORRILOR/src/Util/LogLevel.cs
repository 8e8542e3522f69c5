/*
 * Levels rise from All (0) to None (6), so numeric comparison gives a threshold; Warn is 3.
 */
namespace TORRILOR.Util
{
  public enum LogLevel
  {
    All,
    Debug,
    Info,
    Warn,
    Error,
    Fatal,
    None
  }
}
