/*
 * Queues a callback with state, the same shape as ThreadPool.QueueUserWorkItem.
 */
using System.Threading;

namespace TORRILOR.Threading
{
    public interface IThreadPool
    {
        void QueueWorkItem(WaitCallback callback, object state);
    }
}
