using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

using TORRILOR;
using TORRILOR.Localization;
using TORRILOR.Util;
using DevComponents.WpfSchedule;
using DevComponents.WpfSchedule.Model;
using PokerNotifier.Model;

namespace PokerNotifier.Views
{
	/// <summary>
	/// Interaction logic for CalendarControl.xaml
	/// </summary>
	public partial class CalendarControl
	{
		/// <summary>
		/// How long should an appointment sit there before being deleted.
		/// </summary>
		#region Fields (2)

		private static int EUTHANIZE_APPOINTMENTS_AFTER_HOURS = 24;
		private static CalendarModel m_Model;
		#endregion Fields

		#region Constructors (2)

		/// <summary>
		/// Initialize static fields
		/// </summary>
		static CalendarControl()
		{
			// Colour schemes are set once per type, before any instance builds its calendar view,
			// so every view shares the Office2007 look.
			ScheduleColors.ChangeColorScheme( eScheduleVisualStyle.Office2007 );
            DevComponents.WpfEditors.EditColors.ChangeColorScheme(DevComponents.WpfEditors.eEditorsVisualStyle.Office2007);
			// A failed load leaves the calendar empty rather than breaking the type initializer,
			// which would make every later use of CalendarControl throw.
			try
			{
				LoadCalendar();
			}
			catch
			{
				m_Model = new CalendarModel();
			}

			// Handlers are attached to whichever model survived loading; LoadCalendar replaces
			// m_Model, so a later reload would need these handlers attached again.
			m_Model.AppointmentStartTimeReached += m_Model_AppointmentStartTimeReached;
			m_Model.ReminderNotification += m_Model_ReminderNotification;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="CalendarControl"/> class.
		/// </summary>
		public CalendarControl()
		{
			InitializeComponent();
			// All instances share the one static model, so appointments added through the static
			// methods show in every calendar view.
			Calendar.CalendarModel = m_Model;
		}

		#endregion Constructors


		#region Methods (16)

		/// <summary>
		/// Adds the given calendar item to the list.
		/// </summary>
		/// <param name="item"></param>
		internal static void AddCalendarItem( CalendarItem item )
		{
			// if the appointment is already present, remove the old one
			DeleteIfAlreadyExists( item.ID );

			// The old entry with the same ID was removed just before, so a tournament keeps one
			// appointment and one reminder.
			m_Model.Appointments.Add( GetNewAppointmentFromCalendarItem( item ) );
			// save the collection
			SaveCalendar();
		}

		/// <summary>
		/// Removes all appointments from the calendar.
		/// </summary>
		internal static void ClearAllAppointments()
		{

			// The appointments are copied first because removing from a collection while
			// enumerating it throws.
			List<Appointment> tobeDeleted = new List<Appointment>( m_Model.Appointments );
			foreach ( Appointment item in tobeDeleted )
			{
				m_Model.Appointments.Remove( item );
			}
			SaveCalendar();
		}

		/// <summary>
		/// Load the calendar
		/// </summary>
		internal static void LoadCalendar()
		{
			// A fresh model is assigned before reading, so if the read throws the caller still
			// sees a new empty model.
			m_Model = new CalendarModel();

			List<CalendarItem> calendarList = IO.LocalPersistence.LoadCalendar() as List<CalendarItem>;
			if ( calendarList != null )
			{
				foreach ( CalendarItem item in calendarList )
				{
					// Items that started 24 or more hours ago are dropped. Example: a start at
					// 09:00 yesterday, loaded at 10:00 today, is 25 hours old and is skipped.
					if ( ( DateTime.Now - item.StartTime ).TotalHours < EUTHANIZE_APPOINTMENTS_AFTER_HOURS )
					{
						m_Model.Appointments.Add( GetNewAppointmentFromCalendarItem( item ) );
					}
				}
			}
		}

		/// <summary>
		/// Save the calendar
		/// </summary>
		internal static void SaveCalendar()
		{
			List<CalendarItem> calendarItems = new List<CalendarItem>();
			if ( m_Model != null && m_Model.Appointments != null )
			{
				foreach ( Appointment appoint in m_Model.Appointments )
				{
					calendarItems.Add( GetNewCalendarItemFromAppointment( appoint ) );
				}
			}
			// An empty list is still saved, so clearing the calendar also clears the stored copy.
			IO.LocalPersistence.SaveCalendar( calendarItems );
		}

		/// <summary>
		/// Returns a new appointment from the given calendar item.
		/// </summary>
		/// <param name="item"></param>
		/// <returns></returns>
		private static Appointment GetNewAppointmentFromCalendarItem( CalendarItem item )
		{
			// Tag keeps the source item; the end time is the start plus the duration, and
			// GetNewCalendarItemFromAppointment turns it back into a duration.
			Appointment calItem = new Appointment
									  {
										  Id = item.ID,
										  Subject = item.Subject,
										  StartTime = item.StartTime,
										  EndTime = item.StartTime + item.Duration,
										  CategoryColor = item.ColorName,
										  StartTimeAction = eStartTimeAction.Flash,
										  StyleResourceName = new ComponentResourceKey( typeof( CalendarControl ), "AppView" ),
										  Tag = item
									  };

			// add reminder before 15 mins of each start time
			AddReminders( calItem );

			return calItem;
		}

		/// <summary>
		/// Performs the reminder action
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private static void m_Model_ReminderNotification( object sender, ReminderEventArgs e )
		{
			// The model may raise this off the UI thread; the reminder is marshalled to the
			// dispatcher before it touches WPF or the app.
			Application.Current.Dispatcher.BeginInvoke(
				System.Windows.Threading.DispatcherPriority.Normal, new Action<Reminder>( PerformReminder ), e.Reminder );
		}

		/// <summary>
		/// Perform the reminder.
		/// </summary>
		/// <param name="reminder"></param>
		private static void PerformReminder( Reminder reminder )
		{
			NotifierApp app = (NotifierApp)TORRILORApplication.Current;
			DebugUtil.AssertNotNull( app );

			// Returns quietly when the app is not a NotifierApp; the assert above only reports
			// that case.
			if ( reminder == null || app == null )
				return;

			Appointment appointment = reminder.Appointment;

			TournamentPopupNotification popupNotification = null;

			// get all notifications and figure out the popup info about this tournament from the notification list
			foreach ( Notification notification in app.Notifications )
			{
				if ( notification is TournamentPopupNotification )
				{
					TournamentPopupNotification popup = (TournamentPopupNotification)notification;
					// Only a popup for this tournament that has not yet started is used; the first
					// match wins.
					if ( ( popup.TournamentID == appointment.Id ) && ( popup.TournamentStartTimeUtc > DateTime.UtcNow ) )
					{
						popupNotification = popup;
						break;
					}
				}
			}


			if ( popupNotification == null )
			{
				// whatever, not interested.
				return;
			}

			if ( popupNotification.PopupType == TournamentPopupNotification.TournamentPopupType.Register )
			{
				// note: if client is running, ignore the notification since it's continously updated. (important, it's a datagram connection)
				if ( app.ClientAPI.IsClientRunning )
				{
					// For register popups nothing is shown while the client runs, since the client
					// already shows live updates.
					return;
				}
			}

			// Minutes left until the start. Thresholds sit one minute under 180, 60, 30 and 15, so
			// a reminder firing slightly late still gets the notice meant for it; under 14 minutes
			// the "soon" text is kept.
			TimeSpan time = popupNotification.TournamentStartTimeUtc.ToLocalTime() - DateTime.Now;
			// construct the popup message:
			string lateRegistratioNotice = new TranslatedText( TranslationId.Calendar_TournamentPopup_Soon ).ToString();
			if ( time.TotalMinutes >= 179 )
				lateRegistratioNotice = new TranslatedText( TranslationId.Calendar_TournamentPopup_3hInfo ).ToString();
			else if ( time.TotalMinutes >= 59 )
				lateRegistratioNotice = new TranslatedText( TranslationId.Calendar_TournamentPopup_1hInfo ).ToString();
			else if ( time.TotalMinutes >= 29 )
				lateRegistratioNotice = new TranslatedText( TranslationId.Calendar_TournamentPopup_30mInfo ).ToString();
			else if ( time.TotalMinutes >= 14 )
				lateRegistratioNotice = new TranslatedText( TranslationId.Calendar_TournamentPopup_15mInfo ).ToString();


			// create popup
			TournamentPopupNotification newPopupNotification = new TournamentPopupNotification( popupNotification.TournamentName + lateRegistratioNotice );
			// The reminder popup is a new object; the original notification in app.Notifications
			// is left as it was.
			newPopupNotification.PopupType = TournamentPopupNotification.TournamentPopupType.Reminder;
			newPopupNotification.ReceivedDateTimeUtc = DateTime.UtcNow;
			newPopupNotification.BuyIn = popupNotification.BuyIn;
			newPopupNotification.TournamentName = popupNotification.TournamentName;
			newPopupNotification.TournamentID = appointment.Id;

			// post
			Application.Current.Dispatcher.BeginInvoke(
				System.Windows.Threading.DispatcherPriority.Normal, new Action<Notification>( Post ), newPopupNotification );
		}

		/// <summary>
		/// Performs action on appointment start time.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private static void m_Model_AppointmentStartTimeReached( object sender, AppointmentEventArgs e )
		{
		}

		/// <summary>
		/// Helper
		/// </summary>
		/// <param name="notification"></param>
		private static void Post( Notification notification )
		{
			// The cast throws if the current application is not a NotifierApp; PerformReminder
			// checks this before posting.
			NotifierApp app = (NotifierApp)TORRILORApplication.Current;
			app.PostNotification( notification );
		}

		/// <summary>
		/// Gets the new calendar item from appointment object.
		/// </summary>
		/// <param name="appointment"></param>
		/// <returns></returns>
		private static CalendarItem GetNewCalendarItemFromAppointment( Appointment appointment )
		{
			return new CalendarItem
					   {
						   ID = appointment.Id,
						   StartTime = appointment.StartTime,
						   Subject = appointment.Subject,
						   Duration = ( appointment.EndTime - appointment.StartTime ),
						   ColorName = appointment.CategoryColor
					   };
		}

		/// <summary>
		/// Adds the reminders
		/// </summary>
		/// <param name="appointment"></param>
		private static void AddReminders( Appointment appointment )
		{
			// reminder 15 minutes before
			DateTime reminderTime = appointment.StartTime;
			// Subtracting 15 minutes throws for a start time within 15 minutes of
			// DateTime.MinValue; the reminder then falls back to the start time itself.
			try
			{
				reminderTime = reminderTime.AddMinutes( -15 );
			}
			catch ( Exception e )
			{
				// sometimes happens if system time is wrong. just ignore, TORRILOR.Instance might crash.
				Log.Error( e );
			}
			appointment.Reminders.Add( new Reminder( reminderTime ) );
		}

		/// <summary>
		/// Delete all appointments for a given tournamentID
		/// </summary>
		/// <param name="tournamentID"></param>
		private static void DeleteIfAlreadyExists( int tournamentID )
		{
			// Matches are collected first and removed afterwards, so the collection is not changed
			// while it is enumerated.
			List<Appointment> deleteList = new List<Appointment>();
			if ( m_Model != null && m_Model.Appointments != null )
			{
				foreach ( Appointment appoint in m_Model.Appointments )
				{
					if ( appoint.Id == tournamentID )
					{
						deleteList.Add( appoint );
					}
				}
			}

			foreach ( Appointment appointment in deleteList )
			{
				m_Model.Appointments.Remove( appointment );
			}
		}

		/// <summary>
		/// Deletes the given appointment ID (tournament ID)
		/// </summary>
		/// <param name="ID"></param>
		public static void DeleteAppointment( int ID )
		{
			// Only the first match is removed; the calendar is saved, as AddCalendarItem does.
			Appointment appointmentToRemove = null;

			foreach ( Appointment appoint in m_Model.Appointments )
			{
				if ( appoint.Id == ID )
				{
					appointmentToRemove = appoint;
					break;
				}
			}

			if ( appointmentToRemove != null )
			{
				m_Model.Appointments.Remove( appointmentToRemove );
				SaveCalendar();
			}
		}


		/// <summary>
		/// Deletes selected appointment items.
		/// </summary>
		internal void DeleteSelectedAppointments()
		{
			bool updated = false;

			foreach ( AppointmentView view in Calendar.SelectedAppointments )
			{
				// Each removal is by appointment; the calendar is saved once, after the loop, and
				// only if something was removed.
				m_Model.Appointments.Remove( view.Appointment );
				updated = true;
			}

			if ( updated )
			{
				SaveCalendar();
			}
		}

		/// <summary>
		/// Removes the context menu item
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void RemoveItem_Click( object sender, RoutedEventArgs e )
		{
			bool updated = false;

			if ( sender is MenuItem )
			{
				MenuItem item = (MenuItem)sender;
				if ( item.Parent is ContextMenu )
				{
					// The menu item's parent ContextMenu knows which appointment view opened it;
					// that view's appointment is the one removed.
					UIElement placementTarget = ( item.Parent as ContextMenu ).PlacementTarget;
					if ( placementTarget is AppointmentView )
					{
						m_Model.Appointments.Remove( ( placementTarget as AppointmentView ).Appointment );
						updated = true;
					}
				}
			}

			if ( updated )
			{
				SaveCalendar();
			}

		}

		/// <summary>
		/// Opens the tournament lobby of the calendar item.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void DetailsItem_Click( object sender, RoutedEventArgs e )
		{
			// A double click arrives with the AppointmentView as sender, the Details item with the
			// menu item whose menu the view opened.
			UIElement placementTarget = sender as AppointmentView;
			if ( sender is MenuItem )
			{
				MenuItem item = (MenuItem)sender;
				if ( item.Parent is ContextMenu )
				{
					placementTarget = ( item.Parent as ContextMenu ).PlacementTarget;
				}
			}
			if ( placementTarget is AppointmentView )
			{
				( (NotifierApp)TORRILORApplication.Current ).ClientAPI.OpenTournamentLobby( ( placementTarget as AppointmentView ).Appointment.Id );
			}
		}
		#endregion Methods
	}
}
