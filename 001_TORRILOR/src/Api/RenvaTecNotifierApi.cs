/*
 * WCF contract for telling the notifier to close, open options and show tournament and user
 * notifications, and for asking which skin it is running. Every operation is request-reply, so
 * each caller blocks until the notifier answers.
 */
using System;
using System.ServiceModel;
using TORRILOR.Notifications;

namespace TORRILOR.Api
{
	[ServiceContract]
	public interface RenvaTecNotifierApi
	{
		[OperationContract]
		void Close();

		[OperationContract]
		void InformClientClosing();

		[OperationContract]
		void OpenOptions();

		[OperationContract]
		void ShowDrariRoCompleted();

		/// <summary>
		/// Only the blast carries an expiry date next to its notification.
		/// </summary>
		[OperationContract]
		void ShowTournamentBlast( TournamentNotification notification, DateTime expiryDate );

		[OperationContract]
		void ShowTournamentReminder( TournamentNotification notification );

		[OperationContract]
		void ShowUserNotification( UserNotification notification );

		[OperationContract]
		void ShowRegisteredNotification( TournamentNotification notification );

		[OperationContract]
		void ShowUnregisteredNotification( TournamentNotification notification );

		[OperationContract]
		string GetRunningSkinId();
	}
}
