/*
 * Groups active tasks under a manager and finds them by index or by name.
 */
namespace TORRILOR.Threading
{
  public interface TaskContext
  {
    string Name { get; }
    TaskManager Manager { get; }
    int ActiveTaskCount { get; }
    Task GetAt( int index );
    Task Find( string name );
  }
}
