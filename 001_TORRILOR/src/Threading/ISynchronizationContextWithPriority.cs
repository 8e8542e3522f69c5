/*
 * Mirrors SynchronizationContext Post and Send, but each call also carries a
 * SynchronizationPriority for the delegate.
 */
using System.Threading;

namespace TORRILOR.Threading
{
    public interface ISynchronizationContextWithPriority
    {
        void Post(SynchronizationPriority priority, SendOrPostCallback d, object state);
        void Send(SynchronizationPriority priority, SendOrPostCallback d, object state);
    }
}
