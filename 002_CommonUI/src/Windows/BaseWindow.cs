using System.Windows;

using TORRILOR;
using TORRILOR.Logging;
using TORRILOR.UI.MultiInstance;
using TORRILOR.Util;

using CommonUI.Interop;

namespace CommonUI.Windows
{
	/// <summary>
	/// Indicates how the window placement will work.
	/// </summary>
	public enum BaseWindowStartupLocation
	{
		/// <summary>
		/// Indicates that the placement of the window will be handled manually.
		/// </summary>
		Manual,
		/// <summary>
		/// Indicates that the window should be centered to its owner.
		/// </summary>
		CenterOwner,
		/// <summary>
		/// Indicates that the window should be centered to the screen.
		/// </summary>
		CenterScreen,
	}

	/// <summary>
	/// Indicates the general type of window that is being displayed.
	/// This is useful for windows such as the BrowserWindow, where additional,
	/// functionality needs to be made available based on what type of window
	/// we are viewing the URL in.
	/// </summary>
	public enum WindowType
	{
		/// <summary>
		/// Default value 0, used when no window type is given.
		/// </summary>
		Unknown,
		/// <summary>
		/// Indicates that this window is a dialog.
		/// </summary>
		Dialog,
		/// <summary>
		/// Indicates that this window is a tool window.  The chat window for example would be a ToolWindow,
		/// as well as the MessageBoxEx window.
		/// </summary>
		ToolWindow,
		/// <summary>
		/// Indicates that this window is a browser window
		/// </summary>
		BrowserWindow,
		/// <summary>
		/// Indicates that this is the lobby window (Stash, and Customize Uniform):
		/// </summary>
		LobbyWindow,
		/// <summary>
		/// Indicates that this is the Main Game Window.
		/// </summary>
		GameWindow,
		/// <summary>
		/// Indicates that this is the Flash Game Window
		/// </summary>
		FlashGameWindow,
		/// <summary>
		/// Indicates that this is the Tournament Lobby
		/// </summary>
		TournamentLobby,
		/// <summary>
		/// Indicates that this is the Player Stats Window
		/// </summary>
		PlayerStatsWindow,

		/// <summary>
		/// Indicates that this is the Docked Window
		/// </summary>
		FloatingDockWindow
	}
}
