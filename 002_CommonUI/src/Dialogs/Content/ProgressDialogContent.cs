using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;

using TORRILOR.Threading;
using TORRILOR.View;

namespace CommonUI.Dialogs.Content
{
    /// <summary>
    /// Shows an operation's progress. It closes itself when the operation completes and asks for
    /// that (CloseUIOnComplete); Cancel is offered when the operation can be cancelled.
    /// </summary>
    public class ProgressDialogContent : DialogContentBase
    {
        private readonly IProgress m_Progress;
        private readonly TextBlock m_Information = new TextBlock();
        private readonly ProgressBar m_Bar = new ProgressBar();
        private readonly Button m_Cancel = new Button();

        /// <summary>
        /// Builds the dialog for the progress.
        /// </summary>
        public ProgressDialogContent(IProgress progress)
        {
            if (progress == null)
            {
                throw new ArgumentNullException("progress");
            }
            m_Progress = progress;
            AllowResize = false;
            ShowCloseButton = false;
            MinWidth = 300;

            StackPanel panel = new StackPanel();
            panel.Margin = new Thickness(12);
            m_Information.TextWrapping = TextWrapping.Wrap;
            panel.Children.Add(m_Information);
            m_Bar.Height = 16;
            m_Bar.Minimum = 0;
            m_Bar.Maximum = 1;
            m_Bar.Margin = new Thickness(0, 8, 0, 0);
            panel.Children.Add(m_Bar);
            m_Cancel.Content = "Cancel";
            m_Cancel.MinWidth = 75;
            m_Cancel.HorizontalAlignment = HorizontalAlignment.Right;
            m_Cancel.Margin = new Thickness(0, 8, 0, 0);
            m_Cancel.Click += (sender, e) => m_Progress.Cancel();
            panel.Children.Add(m_Cancel);
            Content = panel;

            m_Progress.PropertyChanged += OnProgressChanged;
            AddCloseAction(() => m_Progress.PropertyChanged -= OnProgressChanged);
            Update();
        }

        /// <summary>
        /// Only a finished or cancelled operation lets the dialog close.
        /// </summary>
        public override bool CanClose()
        {
            return m_Progress.IsComplete || m_Progress.Cancelled || m_Progress.CanCancel;
        }

        private void OnProgressChanged(object sender, PropertyChangedEventArgs e)
        {
            if (Dispatcher.CheckAccess())
            {
                Update();
            }
            else
            {
                Dispatcher.BeginInvoke(new System.Action(Update));
            }
        }

        private void Update()
        {
            if (IsClosed)
            {
                return;
            }
            m_Information.Text = m_Progress.ProgressInformation ?? string.Empty;
            double amount = m_Progress.ProgressAmount;
            m_Bar.IsIndeterminate = amount <= 0 && !m_Progress.IsComplete;
            m_Bar.Value = Math.Max(0, Math.Min(1, amount));
            m_Cancel.Visibility = m_Progress.CanCancel ? Visibility.Visible : Visibility.Collapsed;
            if (m_Progress.IsComplete && m_Progress.CloseUIOnComplete)
            {
                Close(m_Progress.Cancelled ? PDialogResult.Cancel : PDialogResult.OK);
            }
        }
    }
}
