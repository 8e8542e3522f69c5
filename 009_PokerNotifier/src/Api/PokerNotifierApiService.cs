/*
 * Turns incoming calls into popup notifications and passes each one to the running NotifierApp
 * through Post. Every notification it builds gets its ReceivedDateTimeUtc stamped with the current
 * UTC time. The tournament handlers share ProcessTournamentParameters to copy tournament details
 * onto the popup. Registering or adding a reminder also creates a calendar item, and unregistering
 * deletes the calendar appointment with the same tournament ID. The remaining members shut the
 * application down, report the skin, or open the options window.
 */
using System.ServiceModel;
using System;
using TORRILOR;
using TORRILOR.Api;
using TORRILOR.Notifications;
using PokerNotifier.Model;
using TORRILOR.Localization;
using PokerNotifier.IO;
using PokerNotifier.Util;
using PokerNotifier.Views;
using TORRILOR.Game.Poker;
using System.Windows;
using PokerNotifier.Windows;

namespace PokerNotifier.Api
{
	public class PokerNotifierApiService : RenvaTecNotifierApi
	{
		/// <summary>
		/// A single static generator is shared by every reminder, so reminder colours come from one
		/// random sequence rather than from reseeded instances.
		/// </summary>
		private static readonly Random m_Random = new Random();
		/// <summary>
		/// The palette for reminder calendar items. Next(5) returns an index from 0 to 4, so any of
		/// the five colours can be picked.
		/// </summary>
		private static readonly string[] m_ReminderColors = { "Blue", "Orange", "Yellow", "Purple", "Green" };

		public PokerNotifierApiService()
		{
			
		}

		public void Close()
		{
			// Shuts down without checking any setting, unlike InformClientClosing.
			Application.Current.Shutdown();
		}

		public void InformClientClosing()
		{
			// Check current closing setting and respond accordingly
			if (((NotifierApp)TORRILORApplication.Current).IsCloseOnClientClose)
			{
				// The app shuts down only when the user has turned on close-with-client; otherwise
				// it keeps running after the client exits.
				Application.Current.Shutdown();
			}
		}

		public void ShowUserNotification(UserNotification notification)
		{
			GenericStringNotification warning = new GenericStringNotification(notification.Message);
			warning.ReceivedDateTimeUtc = DateTime.UtcNow;
			Post(warning);
		}

		public void ShowRegisteredNotification(TournamentNotification notification)
		{
			TournamentPopupNotification addedNotification = new TournamentPopupNotification(notification.Message);
			addedNotification.PopupType = TournamentPopupNotification.TournamentPopupType.Register;
			addedNotification.ReceivedDateTimeUtc = DateTime.UtcNow;
			ProcessTournamentParameters(addedNotification, notification);

			// Also add an appointment
			if (notification.StartDate > DateTime.MinValue)
			{
				// Registered tournaments are always red with a fixed 30-minute slot, while
				// reminders take a random palette colour. A StartDate equal to DateTime.MinValue
				// skips this block, so no calendar item is added and TournamentStartTimeUtc stays
				// unset.
				CalendarControl.AddCalendarItem(new CalendarItem
					{
						ID = notification.ID,
						Subject = notification.Description,
						StartTime = notification.StartDate.ToLocalTime(),
						Duration = TimeSpan.FromMinutes(30),
						ColorName = "Red",
						Tag = notification
					});
				// The same start date is converted to local time for the calendar and to UTC for
				// the popup.
				addedNotification.TournamentStartTimeUtc = notification.StartDate.ToUniversalTime();
			}

			Post(addedNotification);
		}

		public void ShowUnregisteredNotification(TournamentNotification notification)
		{
			TournamentPopupNotification removedNotification = new TournamentPopupNotification(notification.Message);
			removedNotification.PopupType = TournamentPopupNotification.TournamentPopupType.Unregister;
			removedNotification.ReceivedDateTimeUtc = DateTime.UtcNow;
			ProcessTournamentParameters(removedNotification, notification);

			// Also delete any appointment
			CalendarControl.DeleteAppointment(notification.ID);

			// The popup is still posted when no matching appointment existed to delete.
			Post(removedNotification);
		}

		public string GetRunningSkinId()
		{
			return TORRILORApplication.Current.SkinId;
		}

		public void OpenOptions()
		{
			// Only one options window is kept: an open one is brought forward, and a new one is
			// created only when none is found.
			bool foundWindow = false;
			foreach (Window window in Application.Current.Windows)
			{
				if (window != null && window is OptionsWindow)
				{
					foundWindow = true;
					window.Activate();
					break;
				}
			}

			if (!foundWindow)
			{
				Window newWindow = new OptionsWindow();
				newWindow.Show();
				newWindow.Activate();
			}
		}

		public void ShowTournamentBlast(TournamentNotification notification, DateTime expiryDate)
		{
			TournamentPopupNotification popup = new TournamentPopupNotification(notification.Message);
			popup.PopupType = TournamentPopupNotification.TournamentPopupType.Normal;
			popup.ReceivedDateTimeUtc = DateTime.UtcNow;
			// The expiry is shown in local time, while ReceivedDateTimeUtc stays in UTC.
			popup.Expiry = expiryDate.ToLocalTime();
			ProcessTournamentParameters(popup, notification);
			Post(popup);
		}
		
		public void ShowTournamentReminder(TournamentNotification notification)
		{
			// Create popup
			TournamentPopupNotification addedNotification
				= new TournamentPopupNotification(notification.Message + Translator.Translate(TranslationId.ReminderAdded))
				{
					PopupType = TournamentPopupNotification.TournamentPopupType.ReminderAdded,
					ReceivedDateTimeUtc = DateTime.UtcNow
				};

			// Unlike ShowRegisteredNotification, this method does not check for a
			// DateTime.MinValue start date, so a calendar item is always added.
			ProcessTournamentParameters(addedNotification, notification);

			// Create item
			CalendarItem calendarItem = new CalendarItem();
			calendarItem.ID = notification.ID;
			calendarItem.Subject = notification.Description;
			calendarItem.StartTime = notification.StartDate.ToLocalTime();
			calendarItem.Duration = TimeSpan.FromMinutes(30);
			// For example, Next(5) returning 3 selects "Purple".
			calendarItem.ColorName = m_ReminderColors[m_Random.Next(m_ReminderColors.Length)];
			calendarItem.Tag = notification;
			CalendarControl.AddCalendarItem(calendarItem);
			// The start time goes to local time for the calendar item and back to UTC here, so the
			// popup and the calendar describe the same moment.
			addedNotification.TournamentStartTimeUtc = calendarItem.StartTime.ToUniversalTime();

			Post(addedNotification);
		}

		public void ShowDrariRoCompleted()
		{
			DrariRoNotification complete = new DrariRoNotification(Translator.Translate(TranslationId.AllPromotionCardsEarned));
			complete.ReceivedDateTimeUtc = DateTime.UtcNow;
			Post(complete);
		}

		private static void ProcessTournamentParameters(TournamentPopupNotification popup, TournamentNotification notification)
		{
			popup.TournamentName = notification.Description;
			popup.BuyIn = notification.EntryBuyIn;
			popup.TournamentID = notification.ID;
			popup.TournamentScheduleID = notification.TSID;
			// A tournament counts as scheduled exactly when it is not a sit-and-go.
			popup.IsScheduled = !notification.IsSitnGo;
			popup.IsBounty = notification.IsBounty;
			popup.IsTurbo = notification.IsTurbo;
			popup.IsShootout = notification.IsShootoutTournament;
			popup.IsSatellite = notification.IsSatellite;
			popup.IsRebuyAddonsAllowed = notification.IsRebuyAvailable;
			// Free-roll status comes from the entry type rather than from a flag.
			popup.IsFreeroll = notification.EntryType == EntryType.FREEROLL;
		}

		/// <summary>
		/// Every notification reaches the app through this cast, so TORRILORApplication.Current
		/// must be a NotifierApp, or the cast throws InvalidCastException.
		/// </summary>
		private static void Post(Notification notification)
		{
			((NotifierApp)TORRILORApplication.Current).PostNotification(notification);
		}
	}
}
