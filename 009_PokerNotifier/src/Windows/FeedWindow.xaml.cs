/*
 * Shows the app's notification collection in a corner window that hides instead of closing. Items
 * are hidden from view whenever they report being currently filtered.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using TORRILOR;
using TORRILOR.Util;
using PokerNotifier.Model;
using TORRILOR.Localization;
using System.ComponentModel;
using System.Windows.Threading;
using PokerNotifier.Util;

namespace PokerNotifier.Windows
{
	public partial class FeedWindow
	{
		public FeedWindow()
		{
			InitializeComponent();
			WindowUtils.MoveWindowToCorner(this);
			DataContext = ((NotifierApp) TORRILORApplication.Current).Notifications;
		}

		private void Window_Closing(object sender, CancelEventArgs e)
		{
			// Hiding is deferred until after the Closing handler has returned. Because the close
			// is cancelled, the same window instance can be shown again.
			Dispatcher.CurrentDispatcher.BeginInvoke(DispatcherPriority.Normal, new TORRILOR.Util.Action(delegate
			{
				Visibility = Visibility.Hidden;
			}));

			e.Cancel = true;
		}

		private void ViewSource_Filter(object sender, FilterEventArgs e)
		{
			if (e != null && e.Item is Notification)
			{
				// Items that are not Notification keep the default acceptance of true.
				e.Accepted = !((Notification)e.Item).IsCurrentlyFiltered;
			}
		}
	}
}
