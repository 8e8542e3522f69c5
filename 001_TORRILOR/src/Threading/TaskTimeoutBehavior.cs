/*
 * Chooses whether a task past its timeout is executed or ignored.
 */
namespace TORRILOR.Threading
{
  public enum TaskTimeoutBehavior
  {
    Execute,
    Ignore
  }
}
