using System;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using TORRILOR.Localization;

namespace CommonUI.Controls
{
    /// <summary>
    /// A "loading" overlay: a moving bar and a text, shown while IsLoading is true.
    /// </summary>
    public class LoadingCtrl : ContentControl
    {
        /// <summary>Shows (true) or hides the overlay.</summary>
        public static readonly DependencyProperty IsLoadingProperty = DependencyProperty.Register("IsLoading", typeof(bool), typeof(LoadingCtrl),
            new FrameworkPropertyMetadata(false, OnIsLoadingChanged));

        /// <summary>The text under the bar.</summary>
        public static readonly DependencyProperty TextProperty = DependencyProperty.Register("Text", typeof(TranslatedText), typeof(LoadingCtrl),
            new FrameworkPropertyMetadata(null, OnTextChanged));

        private readonly TextBlock m_Text = new TextBlock();
        private RegisteredWaitHandle m_Wait;
        private int m_WaitId;

        /// <summary>Creates a hidden overlay.</summary>
        public LoadingCtrl()
        {
            m_Text.HorizontalAlignment = HorizontalAlignment.Center;
            m_Text.TextWrapping = TextWrapping.Wrap;
            StackPanel panel = new StackPanel { VerticalAlignment = VerticalAlignment.Center, Margin = new Thickness(8) };
            panel.Children.Add(new ProgressBar { IsIndeterminate = true, Height = 8, Width = 120 });
            panel.Children.Add(m_Text);
            Content = panel;
            Background = new SolidColorBrush(Color.FromArgb(0x80, 0, 0, 0));
            Foreground = Brushes.White;
            Visibility = Visibility.Collapsed;
        }

        /// <summary>True while the overlay is shown.</summary>
        public bool IsLoading
        {
            get { return (bool)GetValue(IsLoadingProperty); }
            set { SetValue(IsLoadingProperty, value); }
        }

        /// <summary>The text under the bar.</summary>
        public TranslatedText Text
        {
            get { return (TranslatedText)GetValue(TextProperty); }
            set { SetValue(TextProperty, value); }
        }

        /// <summary>
        /// Shows the overlay with the text until the wait handle is set (a null handle only
        /// shows it). A later call replaces the earlier wait.
        /// </summary>
        public void DisplayAndWait(WaitHandle waitHandle, TranslatedText text)
        {
            Text = text;
            IsLoading = true;
            int id = Interlocked.Increment(ref m_WaitId);
            if (m_Wait != null)
            {
                m_Wait.Unregister(null);
                m_Wait = null;
            }
            if (waitHandle != null)
            {
                m_Wait = ThreadPool.RegisterWaitForSingleObject(waitHandle, delegate
                {
                    Dispatcher.BeginInvoke(new Action(delegate
                    {
                        if (id == m_WaitId)
                        {
                            IsLoading = false;
                        }
                    }));
                }, null, Timeout.Infinite, true);
            }
        }

        private static void OnIsLoadingChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((LoadingCtrl)d).Visibility = (bool)e.NewValue ? Visibility.Visible : Visibility.Collapsed;
        }

        private static void OnTextChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            TranslatedText text = e.NewValue as TranslatedText;
            ((LoadingCtrl)d).m_Text.Text = text != null ? (string)text : string.Empty;
        }
    }
}
