using System.Windows;
using TORRILOR.Util;

namespace PokerNotifier
{
	/// <summary>
	/// The notifier's WPF application: it creates the <see cref="NotifierApp"/>, which starts the
	/// notifier when WPF raises Startup. It runs until it is shut down explicitly (the tray's Exit,
	/// or the client asking it to close).
	/// </summary>
	public partial class App : Application
	{
		private readonly NotifierApp m_NotifierApp;

		/// <summary>
		/// Creates the application and its notifier.
		/// </summary>
		public App()
		{
			Log.Info("Poker Notifier started");
			m_NotifierApp = new NotifierApp("PokerNotifier", this);
		}
	}
}
