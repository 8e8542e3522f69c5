using System;
using System.Threading;

namespace TORRILOR.Util
{
    /// <summary>
    /// Waits on wait handles that work on any thread, including STA (UI) threads, where
    /// WaitHandle.WaitAll on several handles is not allowed.
    /// </summary>
    public static class SyncUtil
    {
        /// <summary>
        /// Waits until <paramref name="handle"/> is signalled or the timeout passes
        /// (Timeout.Infinite waits forever). Returns true when it was signalled; a null handle
        /// counts as signalled.
        /// </summary>
        public static bool WaitOne(WaitHandle handle, int millisecondsTimeout)
        {
            return WaitOne(handle, millisecondsTimeout, false);
        }

        /// <summary>
        /// Waits until <paramref name="handle"/> is signalled or the timeout passes, optionally
        /// leaving the synchronization context first. Returns true when it was signalled; a null
        /// handle counts as signalled.
        /// </summary>
        public static bool WaitOne(WaitHandle handle, int millisecondsTimeout, bool exitContext)
        {
            if (handle == null)
                return true;
            return handle.WaitOne(millisecondsTimeout, exitContext);
        }

        /// <summary>
        /// Waits until <paramref name="handle"/> is signalled or the timeout passes. Returns true
        /// when it was signalled; a null handle counts as signalled.
        /// </summary>
        public static bool WaitOne(WaitHandle handle, TimeSpan timeout, bool exitContext)
        {
            return WaitOne(handle, ToMilliseconds(timeout), exitContext);
        }

        /// <summary>
        /// Waits until every handle is signalled or the timeout passes. Returns true when all were
        /// signalled in time; null entries are skipped. On an STA thread the handles are waited on
        /// one by one within the same overall timeout.
        /// </summary>
        public static bool WaitAll(WaitHandle[] handles, int millisecondsTimeout, bool exitContext)
        {
            if (handles == null || handles.Length == 0)
                return true;

            WaitHandle[] valid = Array.FindAll(handles, h => h != null);
            if (valid.Length == 0)
                return true;

            if (valid.Length == 1 || Thread.CurrentThread.GetApartmentState() == ApartmentState.STA)
            {
                DateTime start = DateTime.UtcNow;
                foreach (WaitHandle handle in valid)
                {
                    int remaining = millisecondsTimeout;
                    if (millisecondsTimeout != Timeout.Infinite)
                    {
                        remaining = millisecondsTimeout - (int)(DateTime.UtcNow - start).TotalMilliseconds;
                        if (remaining < 0)
                            remaining = 0;
                    }
                    if (!handle.WaitOne(remaining, exitContext))
                        return false;
                }
                return true;
            }

            return WaitHandle.WaitAll(valid, millisecondsTimeout, exitContext);
        }

        private static int ToMilliseconds(TimeSpan timeout)
        {
            if (timeout == Timeout.InfiniteTimeSpan)
                return Timeout.Infinite;
            return (int)Math.Max(0, Math.Min(int.MaxValue, timeout.TotalMilliseconds));
        }
    }
}
