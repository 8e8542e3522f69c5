/*
 * Callback that receives a task together with a state object.
 */
namespace TORRILOR.Threading
{
  public delegate void TaskCallback( Task task, object state );
}
