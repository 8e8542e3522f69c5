using System.Configuration;

namespace PokerNotifier.Properties
{
	/// <summary>
	/// The notifier's user settings (kept by the framework's settings provider in the user's
	/// profile).
	/// </summary>
	internal sealed class Settings : ApplicationSettingsBase
	{
		private static readonly Settings s_Default = (Settings)Synchronized(new Settings());

		/// <summary>
		/// The settings of the running program.
		/// </summary>
		public static Settings Default
		{
			get { return s_Default; }
		}

		/// <summary>
		/// How long a popup stays before it fades out, in seconds.
		/// </summary>
		[UserScopedSetting]
		[DefaultSettingValue("5")]
		public int PopupDisplayInSeconds
		{
			get { return (int)this["PopupDisplayInSeconds"]; }
			set { this["PopupDisplayInSeconds"] = value; }
		}
	}
}
