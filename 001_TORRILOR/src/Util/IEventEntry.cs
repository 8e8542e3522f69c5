/*
 * One registered event handler: its method, whether it is alive, matching against a delegate, and
 * sync or async invocation at a priority.
 */
using System;
using System.Reflection;
using TORRILOR.Threading;

namespace TORRILOR.Util
{
  public interface IEventEntry<TSender, TArgs>
  {
    MethodInfo Method { get; }
    bool IsAlive { get; }
    bool Matches( Delegate handler );
    bool Invoke( SynchronizationPriority priority, TSender sender, TArgs args );
    bool InvokeAsync( SynchronizationPriority priority, TSender sender, TArgs args );
    bool RequiresUISync { get; }
  }
}
