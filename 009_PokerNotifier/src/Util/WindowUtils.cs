using System.Windows;
using System.Windows.Controls.Primitives;

namespace PokerNotifier.Util
{
	/// <summary>
	/// Places the notifier's windows and popups at the bottom-right corner of the work area (the
	/// screen less the taskbar), where the tray icon is.
	/// </summary>
	internal static class WindowUtils
	{
		/// <summary>
		/// Moves the window so its bottom-right corner meets the work area's.
		/// </summary>
		/// <param name="window">The window; its Width and Height (or, when not set, its laid-out size) are used.</param>
		public static void MoveWindowToCorner(Window window)
		{
			Rect area = SystemParameters.WorkArea;
			window.WindowStartupLocation = WindowStartupLocation.Manual;
			window.Left = area.Right - Size(window.Width, window.ActualWidth);
			window.Top = area.Bottom - Size(window.Height, window.ActualHeight);
			// A window sized by its content knows its size only at its first layout: place it again then.
			window.SizeChanged += (sender, e) =>
			{
				if (e.PreviousSize.Width == 0 && e.PreviousSize.Height == 0)
				{
					window.Left = area.Right - e.NewSize.Width;
					window.Top = area.Bottom - e.NewSize.Height;
				}
			};
		}

		/// <summary>
		/// Opens the popup at the bottom-right corner of the work area: the popup is placed on the
		/// absolute point of the corner and shifted back by its own size.
		/// </summary>
		/// <param name="popup">The popup.</param>
		public static void MovePopupToCorner(Popup popup)
		{
			Rect area = SystemParameters.WorkArea;
			popup.Placement = PlacementMode.AbsolutePoint;
			popup.HorizontalOffset = area.Right;
			popup.VerticalOffset = area.Bottom;
			FrameworkElement child = popup.Child as FrameworkElement;
			if (child != null)
			{
				// The size is known only once the content is laid out, so the offsets follow it.
				child.SizeChanged += (sender, e) =>
				{
					popup.HorizontalOffset = area.Right - e.NewSize.Width;
					popup.VerticalOffset = area.Bottom - e.NewSize.Height;
				};
			}
		}

		private static double Size(double set, double actual)
		{
			return double.IsNaN(set) ? actual : set;
		}
	}
}
