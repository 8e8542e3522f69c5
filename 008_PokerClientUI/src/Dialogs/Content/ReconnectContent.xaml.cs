/*
 * Dialog content shown while reconnecting: it holds an IProgress in a bindable dependency
 * property, and its cancel button asks that progress to cancel.
 */
using System;
using System.Windows;
using TORRILOR.Threading;
using CommonUI.Dialogs.Content;
namespace PokerClient.UI.Dialogs.Content
{
    public partial class ReconnectContent : DialogContentBase
    {
        public ReconnectContent()
        {
            InitializeComponent();
        }
        public static readonly DependencyProperty ProgressProperty =
            DependencyProperty.Register("Progress", typeof(IProgress), typeof(ReconnectContent));
        public IProgress Progress
        {
            get { return (IProgress)GetValue(ProgressProperty); }
            set { SetValue(ProgressProperty, value); }
        }
        private void btnCancel_Click(Object sender, RoutedEventArgs e)
        {
            // With no Progress set, the cancel button does nothing.
            if (Progress != null)
                Progress.Cancel();
        }
    }
}
