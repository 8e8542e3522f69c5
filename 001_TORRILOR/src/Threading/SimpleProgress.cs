using System;
using System.ComponentModel;
using System.Threading;

namespace TORRILOR.Threading
{
    /// <summary>
    /// An <see cref="IProgress"/> whose values the running operation sets. Cancel only records the
    /// request in <see cref="IsCancelPending"/>; the operation polls it, stops, sets Cancelled and
    /// then IsComplete. Completed is signalled when IsComplete becomes true.
    /// </summary>
    public class SimpleProgress : IProgress
    {
        private readonly ManualResetEvent m_Completed = new ManualResetEvent(false);
        private string m_ProgressInformation = string.Empty;
        private double m_ProgressAmount;
        private bool m_bIsComplete;
        private bool m_bCanCancel;
        private bool m_bCancelled;
        private bool m_bCloseUIOnComplete;
        private bool m_bIsCancelPending;

        /// <summary>
        /// Raised after a property changes, on the thread that changed it.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Signalled once IsComplete is set.
        /// </summary>
        public WaitHandle Completed
        {
            get { return m_Completed; }
        }

        /// <summary>
        /// Text describing the current step.
        /// </summary>
        public string ProgressInformation
        {
            get { return m_ProgressInformation; }
            set
            {
                if (m_ProgressInformation != value)
                {
                    m_ProgressInformation = value;
                    RaisePropertyChanged("ProgressInformation");
                }
            }
        }

        /// <summary>
        /// How far the operation is, as the operation counts it (a percentage for downloads).
        /// </summary>
        public double ProgressAmount
        {
            get { return m_ProgressAmount; }
            set
            {
                if (m_ProgressAmount != value)
                {
                    m_ProgressAmount = value;
                    RaisePropertyChanged("ProgressAmount");
                }
            }
        }

        /// <summary>
        /// Set by the operation when it has finished, also after a cancel. Setting it true
        /// signals <see cref="Completed"/>.
        /// </summary>
        public bool IsComplete
        {
            get { return m_bIsComplete; }
            set
            {
                if (m_bIsComplete != value)
                {
                    m_bIsComplete = value;
                    if (value)
                    {
                        m_Completed.Set();
                    }
                    else
                    {
                        m_Completed.Reset();
                    }
                    RaisePropertyChanged("IsComplete");
                }
            }
        }

        /// <summary>
        /// Whether Cancel has any effect.
        /// </summary>
        public bool CanCancel
        {
            get { return m_bCanCancel; }
            set
            {
                if (m_bCanCancel != value)
                {
                    m_bCanCancel = value;
                    RaisePropertyChanged("CanCancel");
                }
            }
        }

        /// <summary>
        /// Set by the operation when it stopped because of a cancel.
        /// </summary>
        public bool Cancelled
        {
            get { return m_bCancelled; }
            set
            {
                if (m_bCancelled != value)
                {
                    m_bCancelled = value;
                    RaisePropertyChanged("Cancelled");
                }
            }
        }

        /// <summary>
        /// Whether the UI showing this progress closes itself once it completes.
        /// </summary>
        public bool CloseUIOnComplete
        {
            get { return m_bCloseUIOnComplete; }
            set
            {
                if (m_bCloseUIOnComplete != value)
                {
                    m_bCloseUIOnComplete = value;
                    RaisePropertyChanged("CloseUIOnComplete");
                }
            }
        }

        /// <summary>
        /// True once a cancel was requested while CanCancel was true; the operation polls it.
        /// </summary>
        public bool IsCancelPending
        {
            get { return m_bIsCancelPending; }
            protected set
            {
                if (m_bIsCancelPending != value)
                {
                    m_bIsCancelPending = value;
                    RaisePropertyChanged("IsCancelPending");
                }
            }
        }

        /// <summary>
        /// Requests a cancel when CanCancel is true and the operation is not complete.
        /// </summary>
        public virtual void Cancel()
        {
            if (CanCancel && !IsComplete)
            {
                IsCancelPending = true;
            }
        }

        /// <summary>
        /// Raises PropertyChanged for the property.
        /// </summary>
        protected void RaisePropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
