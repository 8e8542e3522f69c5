/*
 * Receives log entries through a single Logged callback.
 */
namespace TORRILOR.Util
{
  public interface ILogListener
  {
    void Logged( LogEntry entry );
  }
}
