/*
 * A named, cancellable unit of work that extends IAsyncResult with its state, context, owner and
 * any exception.
 */
using System;
using System.Runtime.Remoting.Messaging;

namespace TORRILOR.Threading
{
  public interface Task : IAsyncResult
  {
    string Name { get; }
    object State { get; }
    TaskContext Context { get; }
    bool IsCanceled { get; }
    bool IsBusy { get; }
    bool HasException { get; }
    Exception Exception { get; }
    object Owner { get; }
    void Cancel();
  }
}
