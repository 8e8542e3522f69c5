/*
 * Base for serializable, bindable notifications: it stores a UTC receipt time, derives a loose age
 * text from it, and asks the application's active filters whether it is captured. Callers invoke
 * Poke to make bound views re-read Age; subclasses supply click handling.
 */
using System;
using System.ComponentModel;

using TORRILOR;
using TORRILOR.Util;

using System.Windows;
using PokerNotifier.Filters;

namespace PokerNotifier.Model
{
	[Serializable]
	internal
	abstract class Notification :
		INotifyPropertyChanged
	{
		public virtual string NotificationType {
			get { return GetType().ToString(); }
		}

		public DateTime ReceivedDateTimeUtc { get; set; }

		public string Age {
			get {
				// An unset time (DateTime.MinValue) gives an empty Age instead of a duration.
				if(ReceivedDateTimeUtc > DateTime.MinValue)
					return FormatUtil.FormatLooseDurationString(ReceivedDateTimeUtc, DateTime.UtcNow);
				else
					return "";
			}
		}

		public virtual bool IsCurrentlyFiltered {
			get {
				NotifierApp notifApp = (NotifierApp)TORRILORApplication.Current;
				// Stops at the first capturing filter; with no active filters the result is false.
				foreach(Filter f in notifApp.ActiveFilters)
					if(f.IsNotificationCapturedByFilter(this))
						return true;

				return false;
			}
		}
		

		public virtual Visibility HideOptionVisibility {
			get {
				return Visibility.Hidden;
			}
		}

		public virtual void Poke() {
			PropertyChangedEventHandler handler = PropertyChanged;
			if(handler != null)
				handler(this, new PropertyChangedEventArgs("Age"));
		}

		/// <summary>
		/// Subscribers are kept out of serialization because the backing field is marked
		/// NonSerialized.
		/// </summary>
		[field: NonSerialized]
		public event PropertyChangedEventHandler PropertyChanged;

		public abstract void OnUserClickedNotification(object sender, EventArgs e);
	}
}
