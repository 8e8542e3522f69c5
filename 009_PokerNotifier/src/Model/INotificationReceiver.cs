/*
 * Declares a single callback that accepts one Notification at a time.
 */
namespace PokerNotifier.Model
{
	internal interface INotificationReceiver
	{
		void ReceiveNotification(Notification notification);
	}
}
