using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.ServiceModel;
using System.Windows;
using System.Windows.Threading;
using CommonUI;
using PokerNotifier.Api;
using PokerNotifier.Filters;
using PokerNotifier.IO;
using PokerNotifier.Model;
using PokerNotifier.Views;
using PokerNotifier.Windows;
using TORRILOR.Api;
using TORRILOR.Game.Common;
using TORRILOR.IO;
using TORRILOR.Util;
using TORRILOR.Util.Collections;

namespace PokerNotifier
{
	/// <summary>
	/// The notifier as a skinned WPF application: it receives the client's notifications through
	/// its pipe service, keeps them (and the user's hide filters) across runs, shows them as
	/// popups and in the feed, and lives in the tray.
	/// </summary>
	public class NotifierApp : SkinnedWPFApplication
	{
		#region Fields

		/// <summary>
		/// How often the notifications' age ("5 minutes ago") is refreshed.
		/// </summary>
		private static readonly TimeSpan AGE_REFRESH_INTERVAL = TimeSpan.FromSeconds(30);

		private readonly BindableList<Notification> m_Notifications = new BindableList<Notification>(false);
		private readonly BindableList<Filter> m_ActiveFilters = new BindableList<Filter>(false);
		private readonly Dictionary<Type, IList<Filter>> m_PossibleFilters = new Dictionary<Type, IList<Filter>>();
		private readonly IClientAPI m_ClientAPI = new Client2API();
		private readonly INotificationReceiver m_Receiver = new DefaultNotificationReceiver();
		private ServiceHost m_ApiServiceHost;
		private DispatcherTimer m_AgeTimer;
		private NotifyIcon m_TrayWindow;
		private FeedWindow m_FeedWindow;

		#endregion

		/// <summary>
		/// Creates the notifier application for the WPF application that runs it.
		/// </summary>
		/// <param name="name">The name of the executable.</param>
		/// <param name="wpfApp">The WPF application.</param>
		public NotifierApp(string name, Application wpfApp)
			: base(name, typeof(NotifyIcon), wpfApp, true)
		{
			m_PossibleFilters[typeof(TournamentPopupNotification)] = new List<Filter>
			{
				new SimilarlyPricedTournamentFilter(),
				new FreerollTournamentsFilter(),
				new ScheduledTournamentsFilter(),
				new BountyTournamentsFilter(),
				new TurboTournamentsFilter(),
				new ShootoutTournamentsFilter(),
				new SatelliteTournamentsFilter(),
				new RebuyAddonTournamentsFilter(),
				new FreezeoutTournamentsFilter(),
				new AllTournamentsFilter()
			};
			m_PossibleFilters[typeof(DrariRoNotification)] = new List<Filter> { new DrariRosFilter() };
		}

		#region Properties

		/// <summary>
		/// True when the notifier closes with the client (the user's ShutdownNotifierOnClientClose option, in the client's options store).
		/// </summary>
		public bool IsCloseOnClientClose
		{
			get
			{
				// Read what was stored last, not the copy loaded at the notifier's start.
				IKeyValueStorageProvider stored = StorageProviderFactory.Instance.CreateKeyValue(GameOptionsManager.STORAGE_KEY, StorageProviderFactory.StorageType.Persistent);
				return new GameOptionsProfile(stored).User.ShutdownNotifierOnClientClose;
			}
			set
			{
				// Set in the options window; stored at once, beside the client's other options.
				IKeyValueStorageProvider stored = StorageProviderFactory.Instance.CreateKeyValue(GameOptionsManager.STORAGE_KEY, StorageProviderFactory.StorageType.Persistent);
				new GameOptionsProfile(stored).User.ShutdownNotifierOnClientClose = value;
				stored.Flush();
			}
		}

		/// <summary>
		/// The notifications received, newest first.
		/// </summary>
		internal BindableList<Notification> Notifications
		{
			get { return m_Notifications; }
		}

		/// <summary>
		/// The filters the user chose; a notification one of them captures shows no popup and stays out of the feed.
		/// </summary>
		internal BindableList<Filter> ActiveFilters
		{
			get { return m_ActiveFilters; }
		}

		/// <summary>
		/// The filters the user may choose from, by notification type (prototypes: a chosen one is cloned and activated).
		/// </summary>
		internal Dictionary<Type, IList<Filter>> PossibleFilters
		{
			get { return m_PossibleFilters; }
		}

		/// <summary>
		/// The way to the poker client.
		/// </summary>
		internal IClientAPI ClientAPI
		{
			get { return m_ClientAPI; }
		}

		#endregion

		#region Methods

		/// <summary>
		/// Keeps the notification (first in the list, saved at once) and shows it as a popup, unless
		/// an active filter captures it and it is not immune to filtering.
		/// </summary>
		/// <param name="notification">The notification.</param>
		internal void PostNotification(Notification notification)
		{
			m_Notifications.Insert(0, notification);
			LocalPersistence.SaveNotifications(new List<Notification>(m_Notifications));

			TournamentPopupNotification tournament = notification as TournamentPopupNotification;
			if ((tournament != null && tournament.IsImmuneToFiltering) || !notification.IsCurrentlyFiltered)
			{
				m_Receiver.ReceiveNotification(notification);
			}
		}

		/// <summary>
		/// The notifier's start after the skin: the stored filters and notifications, the calendar,
		/// the pipe service the client calls, the tray icon, the hidden feed and the age timer.
		/// </summary>
		protected override void CreateMainWindow()
		{
			LoadStoredState();
			// The calendar loads its appointments in its type initializer; running it now lets
			// the stored reminders fire without a calendar window.
			RuntimeHelpers.RunClassConstructor(typeof(CalendarControl).TypeHandle);
			OpenApiService();

			m_TrayWindow = new NotifyIcon();
			Application.Current.MainWindow = m_TrayWindow;
			// The icon lives in the tray; the window that holds it is never shown itself.
			m_TrayWindow.taskIcon.ForceCreate(false);

			// Found through Application.Windows by the tray's "View Notifications".
			m_FeedWindow = new FeedWindow();
			m_FeedWindow.Visibility = Visibility.Hidden;

			m_AgeTimer = new DispatcherTimer { Interval = AGE_REFRESH_INTERVAL };
			m_AgeTimer.Tick += delegate
			{
				foreach (Notification notification in m_Notifications)
				{
					notification.Poke();
				}
			};
			m_AgeTimer.Start();
		}

		/// <summary>
		/// Stops the timer, the pipe service and the tray icon, then the base shutdown.
		/// </summary>
		protected override void PerformShutdown()
		{
			if (m_AgeTimer != null)
			{
				m_AgeTimer.Stop();
			}
			if (m_ApiServiceHost != null && m_ApiServiceHost.State == CommunicationState.Opened)
			{
				m_ApiServiceHost.Close();
			}
			if (m_TrayWindow != null)
			{
				m_TrayWindow.taskIcon.Dispose();
			}
			base.PerformShutdown();
		}

		private void LoadStoredState()
		{
			try
			{
				List<Filter> filters = LocalPersistence.LoadActiveFilters() as List<Filter>;
				if (filters != null)
				{
					filters.ForEach(m_ActiveFilters.Add);
				}
				List<Notification> notifications = LocalPersistence.LoadNotifications() as List<Notification>;
				if (notifications != null)
				{
					notifications.ForEach(m_Notifications.Add);
				}
			}
			catch (Exception ex)
			{
				// A store the notifier cannot read (another version's) is left for the next save to replace.
				Log.Error(ex, "Cannot load the stored filters or notifications");
			}
		}

		/// <summary>
		/// Hosts the notifier's service on its pipe. Opened on the UI thread, so the client's calls
		/// run there.
		/// </summary>
		private void OpenApiService()
		{
			try
			{
				m_ApiServiceHost = new ServiceHost(typeof(PokerNotifierApiService), new Uri(Endpoints.POKER_NOTIFIER));
				m_ApiServiceHost.AddServiceEndpoint(typeof(RenvaTecNotifierApi), new NetNamedPipeBinding(), string.Empty);
				m_ApiServiceHost.Open();
			}
			catch (Exception ex)
			{
				Log.Error(ex, "Cannot open the notifier service on " + Endpoints.POKER_NOTIFIER);
			}
		}

		#endregion
	}
}
