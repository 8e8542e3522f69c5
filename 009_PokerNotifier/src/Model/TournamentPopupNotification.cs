/*
 * Holds the data of one tournament popup: identity, buy-in and currency, start time, the flags the
 * tournament filters test, and whether filtering is bypassed. OnUserClickedNotification routes a
 * click: calendar clicks focus the tournament in a calendar window, creating one if none is open,
 * and every other click opens the tournament lobby through the client API.
 */
using System;
using System.Windows;
using TORRILOR;
using TORRILOR.Game.Common;
using TORRILOR.Localization;
using TORRILOR.Skinning;
using CommonUI.Windows;
using PokerNotifier.Windows;

namespace PokerNotifier.Model
{
		// TOURNAMENTS
		[Serializable]
    class TournamentPopupNotification : GenericStringNotification
    {
        public enum TournamentPopupType
        {
            Normal,
            ReminderAdded,
            Reminder,
            Register,
            Unregister,
        }

        public TournamentPopupNotification(string text) : base(text)
        {
        }

        public int TournamentID
        {
            get;
            set;
        }

        public int TournamentScheduleID
        {
            get;
            set;
        }

        public string TournamentName
        {
            get;
            set;
        }

        public TournamentPopupType PopupType
        {
            get;
            set;
        }

        /// <summary>
        /// SimilarlyPricedTournamentFilter bands notifications by this value and labels a value of
        /// -1 as freeroll.
        /// </summary>
        public decimal BuyIn
        {
            get;
            set;
        }

        public CurrencyCode Currency
        {
            get;
            set;
        }

        public DateTime TournamentStartTimeUtc
        {
            get;
            set;
        }

        public bool IsScheduled
        {
            get;
            set;
        }

        public bool IsBounty
        {
            get;
            set;
        }

        public bool IsTurbo
        {
            get;
            set;
        }

        public bool IsShootout
        {
            get;
            set;
        }

        public bool IsSatellite
        {
            get;
            set;
        }

        public bool IsRebuyAddonsAllowed
        {
            get;
            set;
        }

        /// <summary>
        /// It has no field of its own: it is the inverse of IsRebuyAddonsAllowed, so setting
        /// IsFreezeout to true clears that flag, and the two can never agree.
        /// </summary>
        public bool IsFreezeout
        {
            get
            {
                return !this.IsRebuyAddonsAllowed;
            }
            set
            {
                this.IsRebuyAddonsAllowed = !value;
            }
        }

        public bool IsFreeroll
        {
            get;
            set;
        }

        /// <summary>
        /// This notification is immune to filtering. It will be added to the 
        /// Feed even though the user may currently have filters applied.
        /// Useful for reminders for example.
        /// </summary>
        public bool IsImmuneToFiltering
        {
            get;
            set;
        }

		public DateTime Expiry
		{
			get;
			set;
		}

        public override void OnUserClickedNotification(object sender, EventArgs e)
        {
			// Anything other than a TournamentPopupEventArgs asking for the calendar, including
			// plain EventArgs, falls to the lobby branch.
			if (e is TournamentPopupEventArgs && ((TournamentPopupEventArgs)e).Details == TournamentPopupEventArgs.ClickDetails.OpenCalendar)
			{
				// See if window is already open, if so, focus
				bool bWindowAlreadyOpen = false;
				// The loop does not stop at the first match, so every open CalendarWindow is
				// pointed at this tournament.
				foreach (Window window in Application.Current.Windows)
				{
					if (window is PokerNotifier.Windows.CalendarWindow)
					{
						((PokerNotifier.Windows.CalendarWindow)window).SetFocusToTournament(this);
						window.Focus();
						bWindowAlreadyOpen = true;
					}
				}

				if (!bWindowAlreadyOpen)
				{
					// Failures while building or showing the new window are reported in a message
					// box with the full exception text instead of propagating.
					try
					{
						PokerNotifier.Windows.CalendarWindow client = new PokerNotifier.Windows.CalendarWindow();
						client.SetFocusToTournament(this);
						client.Show();
					}
					catch (Exception ex)
					{
						MessageBox.Show(ex.ToString());
					}
				}
			}
			else
			{
				((NotifierApp)TORRILORApplication.Current).ClientAPI.OpenTournamentLobby(TournamentID);
			}
        }
		
	}
}
