using System;
using System.Threading;

namespace TORRILOR.Util
{
    /// <summary>
    /// Sleeping helpers for worker threads.
    /// </summary>
    public static class ThreadUtil
    {
        /// <summary>
        /// The pause of <see cref="NormalSleep()"/>, in milliseconds: short enough for polling
        /// loops to stay responsive.
        /// </summary>
        public const int NORMAL_SLEEP_MS = 100;

        /// <summary>
        /// Sleeps for the normal polling pause (<see cref="NORMAL_SLEEP_MS"/>).
        /// </summary>
        public static void NormalSleep()
        {
            NormalSleep(NORMAL_SLEEP_MS);
        }

        /// <summary>
        /// Sleeps for the given number of milliseconds; 0 or less only yields the rest of the time
        /// slice.
        /// </summary>
        public static void NormalSleep(int milliseconds)
        {
            Thread.Sleep(Math.Max(0, milliseconds));
        }

        /// <summary>
        /// Sleeps for the given time; a negative or zero time only yields the rest of the time
        /// slice.
        /// </summary>
        public static void NormalSleep(TimeSpan time)
        {
            NormalSleep((int)Math.Min(int.MaxValue, Math.Max(0, time.TotalMilliseconds)));
        }

        /// <summary>
        /// Sleeps for a random time between <paramref name="minMs"/> and
        /// <paramref name="maxMs"/> that grows from one retry to the next. <paramref name="scale"/>
        /// (0 to 1, callers start at 0.75) places the sleep in that range, with up to a quarter of
        /// the range of random jitter; it is then stepped up by a random amount towards 1, so
        /// later retries wait longer, and is kept by the caller between calls.
        /// </summary>
        public static void SteppedRandomSleep(int minMs, int maxMs, ref float scale)
        {
            if (maxMs < minMs)
                maxMs = minMs;
            scale = Math.Max(0f, Math.Min(1f, scale));

            double range = maxMs - minMs;
            double jitter = (RandomUtil.NextDouble() - 0.5) * 0.25;
            double position = Math.Max(0d, Math.Min(1d, scale + jitter));
            int sleepMs = minMs + (int)(range * position);

            // Step towards 1 by 10% to 30% of the remaining distance.
            scale = Math.Min(1f, scale + (1f - scale) * (float)(0.1 + 0.2 * RandomUtil.NextDouble()));

            NormalSleep(sleepMs);
        }
    }
}
