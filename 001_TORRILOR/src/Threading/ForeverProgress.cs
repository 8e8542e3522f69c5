using System;
using System.Threading;

namespace TORRILOR.Threading
{
    /// <summary>
    /// Progress for work whose length is unknown: it cannot be cancelled and its amount runs
    /// from 0 to 100 over and over until IsComplete is set, so a progress bar keeps moving. The
    /// UI showing it is usually closed by the caller when the work ends.
    /// </summary>
    public class ForeverProgress : SimpleProgress
    {
        private const int STEP_MILLISECS = 100;
        private const double STEP_AMOUNT = 5.0;

        // The timer reaches this object only through a weak reference, so a progress nobody
        // holds any more is collected and its timer stopped with it.
        private Timer m_Timer;

        /// <summary>
        /// Creates the progress; the amount starts moving at once.
        /// </summary>
        public ForeverProgress()
        {
            CanCancel = false;
            m_Timer = new Timer(OnStep, new WeakReference<ForeverProgress>(this), STEP_MILLISECS, STEP_MILLISECS);
        }

        private static void OnStep(object state)
        {
            ForeverProgress progress;
            if (((WeakReference<ForeverProgress>)state).TryGetTarget(out progress))
            {
                progress.Step();
            }
        }

        private void Step()
        {
            if (IsComplete)
            {
                Timer timer = Interlocked.Exchange(ref m_Timer, null);
                if (timer != null)
                {
                    timer.Dispose();
                }
                return;
            }

            ProgressAmount = (ProgressAmount + STEP_AMOUNT) % 100.0;
        }
    }
}
