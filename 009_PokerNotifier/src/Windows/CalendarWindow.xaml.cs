/*
 * Hosts the tournament calendar in one window. EnsureVisible reuses an open instance or creates
 * one. SetFocusToTournament moves the month view to a tournament's appointment, and the Delete key
 * removes the selected appointments.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using PokerNotifier.Model;
using TORRILOR.Localization;
using System.Windows.Markup;
using PokerNotifier.Views;
using Calendar = System.Globalization.Calendar;
using DevComponents.WpfSchedule;
using DevComponents.WpfSchedule.Model;

namespace PokerNotifier.Windows
{
	public partial class CalendarWindow
	{
		internal CalendarWindow()
		{
			InitializeComponent();
		}

		internal static void EnsureVisible()
		{
			// Only the first CalendarWindow found is shown and focused. A new window is created
			// only when none exist.
			foreach (Window window in Application.Current.Windows)
			{
				if (window is CalendarWindow)
				{
					window.Visibility = Visibility.Visible;
					window.BringIntoView();
					window.Focus();
					return;
				}
			}

			new CalendarWindow().Show();
		}

		/// <summary>
		/// Shows the month of the tournament's appointment and selects it, in the month view that
		/// the calendar's template holds.
		/// </summary>
		internal void SetFocusToTournament(TournamentPopupNotification tournament)
		{
			CalendarView calendar = calendarControl.Calendar;
			// The template must be applied before FindName, or the named month view part would not
			// exist yet.
			calendar.ApplyTemplate();
			MonthCalendarView month = (MonthCalendarView)calendar.Template.FindName("PART_MonthView", calendar);
			// When no appointment matches, the month view keeps its current start date. When
			// several match, the last one decides.
			foreach (Appointment appointment in calendar.CalendarModel.Appointments)
			{
				if (appointment.Id == tournament.TournamentID)
				{
					month.StartDate = appointment.StartTime;
				}
			}
			foreach (AppointmentView view in month.AppointmentViews)
			{
				// Selection is reassigned for every view, so any appointment selected earlier is
				// deselected.
				view.IsSelected = view.Appointment.Id == tournament.TournamentID;
			}
		}

		private void Window_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.Key == Key.Delete)
			{
				calendarControl.DeleteSelectedAppointments();
			}
		}
	}
}
