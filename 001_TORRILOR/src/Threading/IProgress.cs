/*
 * Observable progress of an operation. It offers a Completed wait handle to block on, text and a
 * numeric amount, a flag to close the UI, and cancellation where CanCancel permits.
 */
using System;
using System.Threading;
using System.ComponentModel;

namespace TORRILOR.Threading
{
    public interface IProgress : INotifyPropertyChanged
    {
        WaitHandle Completed { get; }
        string ProgressInformation { get; }
        double ProgressAmount { get; }
        bool IsComplete { get; }
        bool CanCancel { get; }
        bool Cancelled { get; }
        bool CloseUIOnComplete { get; }
        void Cancel();
    }
}
