using System;
using System.Windows.Controls;
using System.Windows.Threading;

namespace CommonUI.Controls
{
    /// <summary>
    /// The skinned button (styled like a Button), which can switch itself off for a while.
    /// </summary>
    public class SkinButton : Button
    {
        private DispatcherTimer m_EnableTimer;

        /// <summary>
        /// Disables the button now and enables it again after the delay (against repeated clicks).
        /// </summary>
        public void BeginDelayedEnable(TimeSpan delay)
        {
            IsEnabled = false;
            if (m_EnableTimer == null)
            {
                m_EnableTimer = new DispatcherTimer(DispatcherPriority.Normal, Dispatcher);
                m_EnableTimer.Tick += delegate
                {
                    m_EnableTimer.Stop();
                    IsEnabled = true;
                };
            }
            m_EnableTimer.Stop();
            m_EnableTimer.Interval = delay;
            m_EnableTimer.Start();
        }
    }
}
