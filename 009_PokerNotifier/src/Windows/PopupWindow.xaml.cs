/*
 * Shows notifications one at a time as fading corner popups. ShowPopup queues each notification
 * with its display time, and the static Processing flag keeps only one popup open at once. Each
 * popup fades in, starts a one-shot timer, fades out when it fires, and then closes. Its Closed
 * handler clears the flag and shows the next queued item. Hovering cancels the fade and the timer,
 * and leaving restarts the full timer.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Animation;
using System.Windows.Shell;
using System.Windows.Threading;
using System.Windows.Interop;
using PokerNotifier.Model;
using TORRILOR.Localization;
using TORRILOR.Util;
using PokerNotifier.Util;
using System.Windows.Controls.Primitives;
using System.Threading;

using Microsoft.Win32;
using System.Media;

namespace PokerNotifier.Windows
{
	public partial class PopupWindow
	{
		private DoubleAnimation m_FadingOut;
		/// <summary>
		/// A one-shot System.Threading.Timer whose callback runs on a pool thread. It is null when
		/// no countdown is running.
		/// </summary>
		private Timer m_Timer;
		private TimeSpan m_VisibilityDuration;

		/// <summary>
		/// True while a popup is showing. It is reset only in Popup_Closed.
		/// </summary>
		private static bool Processing;
		private static readonly Queue<TimedNotification> PendingNotifications = new Queue<TimedNotification>();
		private struct TimedNotification
		{
			public Notification Notification { get; set; }
			public TimeSpan Duration { get; set; }
		}

		public PopupWindow(TimeSpan visibilityDuration)
		{
			InitializeComponent();
			m_VisibilityDuration = visibilityDuration;
			StartFadeTimer();
			WindowUtils.MovePopupToCorner(this);
			// The popup starts invisible so that it does not flash before FadeIn animates it from
			// 0 to 1.
			Opacity = 0; // Set this to 0 to avoid popping on build up
			IsOpen = true;
		}

		private void StartFadeTimer()
		{
			if (m_Timer != null)
			{
				m_Timer.Dispose();
			}

			m_Timer = new Timer(AutoCloseCallback);
			// A due time with an infinite period fires once. For example, a 5-second duration
			// fires after 5000 ms, the fade takes 1 second more, and then the popup closes.
			m_Timer.Change((long)m_VisibilityDuration.TotalMilliseconds, Timeout.Infinite);
		}

		private void AutoCloseCallback(object ignored)
		{
			Dispatcher.Invoke(DispatcherPriority.Normal, new System.Action(() =>
			{
				// The one-argument Timer constructor passes the timer itself as state. Callbacks
				// from a timer that has since been disposed or replaced fail this check and are
				// ignored.
				if (m_Timer == null || !ReferenceEquals(m_Timer, ignored))
				{
					return;
				}
				m_Timer.Dispose();
				m_Timer = null;
				FadeOut(this, EventArgs.Empty);
			}));
		}

		private void FadeOut(object sender, EventArgs e)
		{
			m_FadingOut = new DoubleAnimation
				{
					From = 1,
					To = 0,
					Duration = new Duration(TimeSpan.FromSeconds(1.0))
				};


			m_FadingOut.Completed += new EventHandler(FadingOut_Completed);

			BeginAnimation(OpacityProperty, m_FadingOut, HandoffBehavior.Compose);
		}

		private void FadingOut_Completed(object sender, EventArgs e)
		{
			// Window_MouseEnter clears m_FadingOut to cancel the fade. In that case a completion
			// event arriving afterwards must not close the popup.
			if (m_FadingOut == null) return; // already stopped
			m_FadingOut = null;

			Dispatcher.Invoke(DispatcherPriority.Normal, new EventHandler(PerformClose), this, new object[] { EventArgs.Empty });
		}

		private void PerformClose(object sender, EventArgs e)
		{
			// Close the window
			IsOpen = false;
		}

		private static void ProcessPendingNotifications(object ignored)
		{
			if (Processing)
			{
				return;
			}

			// With an empty queue, Processing stays false and nothing is shown.
			if (PendingNotifications.Count > 0)
			{
				Processing = true;
				var timedNotification = PendingNotifications.Dequeue();
				var window = new PopupWindow(timedNotification.Duration) { DataContext = timedNotification.Notification };
				window.FadeIn();
			}
		}

		internal static void ShowPopup(Notification notification, TimeSpan visibilityDuration)
		{
			PendingNotifications.Enqueue(new TimedNotification { Notification = notification, Duration = visibilityDuration });
			// Invoke runs the processing synchronously on the calling thread's dispatcher. The
			// notification is shown at once only when no popup is already showing.
			Dispatcher.CurrentDispatcher.Invoke(DispatcherPriority.Normal, new WaitCallback(ProcessPendingNotifications), null);
		}

		private void FadeIn()
		{
			DoubleAnimation fadingIn = 
				new DoubleAnimation
					{
						From = 0,
						To = 1,
						Duration = new Duration(TimeSpan.FromSeconds(1.0))
					};
			
			BeginAnimation(OpacityProperty, fadingIn, HandoffBehavior.Compose);
		}

		private void CloseButton_Click(object sender, RoutedEventArgs e)
		{
			IsOpen = false;
		}

		private void Window_MouseEnter(object sender, MouseEventArgs e)
		{
			if (m_FadingOut != null)
			{
				// Cancels the fade and restores full opacity so that the popup stays visible while
				// hovered.
				m_FadingOut = null;
				BeginAnimation(OpacityProperty, null);
				Opacity = 1;
			}

			if (m_Timer == null)
			{
				return;
			}

			// The countdown stops while the pointer is over the popup. Window_MouseLeave starts a
			// new full-length timer.
			m_Timer.Dispose();
			m_Timer = null;
		}

		private void Window_MouseLeave(object sender, MouseEventArgs e)
		{
			StartFadeTimer();
		}

		private void Window_MouseUp(object sender, MouseButtonEventArgs e)
		{
			// Only a left-button release over a popup whose DataContext is a Notification forwards
			// the click.
			if (DataContext != null && DataContext is Notification && e.ChangedButton == MouseButton.Left)
			{
				((Notification)DataContext).OnUserClickedNotification(sender, EventArgs.Empty);
			}
		}

		private void Popup_Closed(object sender, EventArgs e)
		{
			// Releases the one-at-a-time lock and immediately shows the next queued notification,
			// if any.
			Processing = false;
			Dispatcher.CurrentDispatcher.Invoke(DispatcherPriority.Normal, new WaitCallback(ProcessPendingNotifications), null);
		}
	}
}
