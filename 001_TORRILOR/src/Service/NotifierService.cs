using System;
using System.ServiceModel;

using TORRILOR.Api;
using TORRILOR.Game.Poker.Headers;
using TORRILOR.Notifications;
using TORRILOR.Util;

namespace TORRILOR.Service
{
	/// <summary>
	/// The client's end of the pipe to the tray notifier (<see cref="RenvaTecNotifierApi"/> at
	/// <see cref="Endpoints.POKER_NOTIFIER"/>). Every call opens a channel, sends one message and
	/// closes it; a notifier that is not running is logged, never thrown to the caller.
	/// </summary>
	public class NotifierService : BaseTORRILORService<NotifierService>
	{
		/// <summary>
		/// Initializes a new NotifierService
		/// </summary>
		public NotifierService() : base(false)
		{
		}

		/// <summary>
		/// Shows a plain message in the notifier.
		/// </summary>
		/// <param name="notification">the message</param>
		/// <returns>true when the notifier took it</returns>
		public bool ShowNotification(UserNotification notification)
		{
			GameNotification game = notification as GameNotification;
			if (game != null)
			{
				return ShowNotification(game);
			}

			return notification != null && Send(api => api.ShowUserNotification(notification));
		}

		/// <summary>
		/// Shows a game notification: a tournament (un)registration or an advertised tournament
		/// (until its start) as such, anything else as a plain message.
		/// </summary>
		/// <param name="notification">the notification</param>
		/// <returns>true when the notifier took it</returns>
		public bool ShowNotification(GameNotification notification)
		{
			if (notification == null)
			{
				return false;
			}

			TournamentHeader tournament = notification.Header as TournamentHeader;
			if (tournament == null || notification.NotificationType == GameNotification.GameNotificationType.None)
			{
				UserNotification plain = new UserNotification(notification.Message);
				return Send(api => api.ShowUserNotification(plain));
			}

			TournamentNotification tn = ToNotification(tournament, notification.Message);
			switch (notification.NotificationType)
			{
				case GameNotification.GameNotificationType.TournamentRegistration:
					return Send(api => api.ShowRegisteredNotification(tn));
				case GameNotification.GameNotificationType.TournamentUnregistration:
					return Send(api => api.ShowUnregisteredNotification(tn));
				default:
					return Send(api => api.ShowTournamentBlast(tn, tournament.StartDate));
			}
		}

		/// <summary>
		/// Asks the notifier to remind the user of the tournament before it starts.
		/// </summary>
		/// <param name="tournament">the tournament</param>
		/// <returns>true when the notifier took it</returns>
		public bool ShowReminder(TournamentHeader tournament)
		{
			if (tournament == null)
			{
				return false;
			}

			TournamentNotification tn = ToNotification(tournament, tournament.Description);
			return Send(api => api.ShowTournamentReminder(tn));
		}

		/// <summary>
		/// Opens the notifier's options.
		/// </summary>
		/// <returns>true when the notifier took it</returns>
		public bool OpenOptions()
		{
			return Send(api => api.OpenOptions());
		}

		/// <summary>
		/// Tells the notifier that the client is closing.
		/// </summary>
		/// <returns>true when the notifier took it</returns>
		public bool InformNotifierOfShutdown()
		{
			return Send(api => api.InformClientClosing());
		}

		/// <summary>
		/// The notification the notifier shows for a tournament.
		/// </summary>
		/// <param name="tournament">the tournament</param>
		/// <param name="message">the text to show</param>
		/// <returns>the notification</returns>
		public static TournamentNotification ToNotification(TournamentHeader tournament, string message)
		{
			TournamentNotification tn = new TournamentNotification(message);
			tn.ID = tournament.TournamentID;
			tn.TSID = tournament.TSID;
			tn.Description = tournament.Description;
			tn.StartDate = tournament.StartDate;
			if (tournament.Entry != null)
			{
				tn.EntryBuyIn = tournament.Entry.EntryBuyIn;
				tn.EntryType = tournament.Entry.EntryType;
			}
			tn.IsSitnGo = tournament.IsSitnGo;
			tn.IsBounty = tournament.IsBounty;
			tn.IsTurbo = tournament.IsTurbo;
			tn.IsShootoutTournament = tournament.IsShootoutTournament;
			tn.IsSatellite = tournament.IsSatellite;
			tn.IsRebuyAvailable = tournament.IsRebuyAvailable;
			return tn;
		}

		/// <summary>
		/// Opens a channel to the notifier.
		/// </summary>
		/// <returns>the channel</returns>
		protected virtual RenvaTecNotifierApi CreateChannel()
		{
			return ChannelFactory<RenvaTecNotifierApi>.CreateChannel(
				new NetNamedPipeBinding(),
				new EndpointAddress(Endpoints.POKER_NOTIFIER));
		}

		private bool Send(Action<RenvaTecNotifierApi> call)
		{
			RenvaTecNotifierApi api = null;
			try
			{
				api = CreateChannel();
				call(api);
				ICommunicationObject channel = api as ICommunicationObject;
				if (channel != null)
				{
					channel.Close();
				}
				return true;
			}
			catch (Exception ex)
			{
				Log.Warning("Cannot send message to notifier: " + ex.Message);
				ICommunicationObject channel = api as ICommunicationObject;
				if (channel != null)
				{
					channel.Abort();
				}
				return false;
			}
		}
	}
}
