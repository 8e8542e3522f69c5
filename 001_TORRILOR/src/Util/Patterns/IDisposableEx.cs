/*
 * A disposable that also reports whether disposal is under way or finished.
 */
using System;

namespace TORRILOR.Util.Patterns
{
  public interface IDisposableEx : IDisposable
  {
    bool IsDisposed { get; }
    bool IsDisposing { get; }
    bool IsDisposingOrDisposed { get; }
  }
}
