/*
 * Service that performs a command for a request ID, reporting through a results collector.
 */
using System;
using TORRILOR.Service;

namespace TORRILOR.Warden
{
  public interface IWardenAgent : ICCFService, IDisposable
  {
    void Perform( IWardenResultsCollector collector, string requestId, WardenCommand cmd, params string[] args );
  }
}
