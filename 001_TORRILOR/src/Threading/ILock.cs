/*
 * Disposable lock with blocking and timed entry, each reporting success as a bool.
 */
using System;

namespace TORRILOR.Threading
{
  public interface ILock : IDisposable
  {
    bool Enter();
    bool TryEnter( int millisecondTimeout );
    void Exit();
  }
}
