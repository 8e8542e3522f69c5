/*
 * Declares a disposable service that reports metrics by name or event object, increments named
 * counters and flushes events.
 */
using System;
using TORRILOR.Service;

namespace TORRILOR.Metrics
{
    public interface IMetricsManager : ICCFService, IDisposable
    {
        void Report(string metricName);
        void Report(IMetricsEvent evt);
        void Increment(string metricName);

        void FlushEvents();        
    }
}
