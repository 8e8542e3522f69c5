/*
 * Entry methods return IDisposable, so each entry can be scoped with a using block.
 */
using System;

namespace TORRILOR.Threading
{
  public interface ISafeLock
  {
    IDisposable SafeEnter();
    IDisposable SafeEnter( string detail );

    IDisposable SafeTryEnter( TimeSpan timeout );
    IDisposable SafeTryEnter( int timeout );
  }
}
