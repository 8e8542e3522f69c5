/*
 * Shows user notifications: Add queues each note as an asynchronous UI action, which then passes
 * it to the notifier service. A null note or a missing notifier is skipped, and any exception from
 * the notifier is swallowed.
 */
using TORRILOR.Notifications;
using TORRILOR.Lobby;
using TORRILOR.Lobby.Controllers;
using TORRILOR.Skinning;
using TORRILOR.Service;
using TORRILOR.Util;

namespace PokerClient.Services {
	public class UserNotificationService : BaseTORRILORService<UserNotificationService>, IUserNotificationService {
		#region Constructors (1)

		public UserNotificationService() : base(false) {
		}

		#endregion // Constructors

		#region IUserNotificationService Members

		public void Add(UserNotification note) {
			EventHelper.RaiseAsync(new UIAction(delegate() {
				ShowNotification(note);
			}));
		}

		#endregion // IUserNotificationService Members

		#region Methods (1)

		// Private Methods (1) 

		void ShowNotification(UserNotification rec) {
			if(rec == null)
				return;

			// Looked up again on each display rather than kept in a field.
			NotifierService notifierService = ServiceLocator.Get<NotifierService>();
			if(notifierService != null) {
				try {
					notifierService.ShowNotification(rec);
				} catch {}
			}
		}
		#endregion // Methods
	}
}
