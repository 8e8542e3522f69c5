/*
 * Service lifecycle: Initialize, whether it runs on registration, and initialized and disposed
 * flags.
 */
using System;

namespace TORRILOR.Service
{
  public interface ICCFService : IDisposable
  {
    void Initialize();
    bool InitializeOnRegister { get; }
    bool IsInitialized { get; }
    bool IsDisposed { get; }
  }
}
