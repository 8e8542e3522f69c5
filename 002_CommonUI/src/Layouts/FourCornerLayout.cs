using System.Windows.Forms;
using System.Drawing;
using CommonUI.Windows;
using TORRILOR.Util;

namespace CommonUI.Layouts
{
	/// <summary>
	/// Places windows in the four corners of each screen, moving inward by 37 pixels on each full
	/// pass.
	/// </summary>
	public class FourCornerLayout : Layout
	{
		private const int Offset = 37;
		private const int PositionsPerScreen = 4;

		public FourCornerLayout()
			: base( "FourCornerLayout" )
		{
		}

		private Rectangle CalculateRectangle( BaseWindow window, int position )
		{
			Rectangle result = Rectangle.Empty;
			Screen[] allScreens = System.Windows.Forms.Screen.AllScreens;
			// With multiple displays, positions are spread four per screen across all screens
			// before another inward pass starts.
			int totalPositions = UseMultipleDisplays ? PositionsPerScreen * allScreens.Length : PositionsPerScreen;
			// E.g. two screens: position 5 gives screen 1, corner 1 (top right), offset 0;
			// position 9 gives screen 0, corner 1, offset 37.
			int screenIndex = UseMultipleDisplays ? (position / PositionsPerScreen) % allScreens.Length : 0 ;
			Rectangle workingarea = allScreens[screenIndex].WorkingArea;
			// 0 -> 3 to show which corner we are in.
			int cornerIndex = position % PositionsPerScreen;
			// The layout increases outside in. That is, the first X (where X = the number of total positions) are 
			// set in the corners, then the second X are offset further inward, and so on.
			int offset = Offset * (position / totalPositions);
			// The size is taken from the window's current actual size and then used to align the
			// right and bottom edges to the corner.
			result.Height = (int)window.ActualHeight;
			result.Width = (int)window.ActualWidth;
			switch ( cornerIndex )
			{
				case 0:		// Top left
					result = new Rectangle(
						workingarea.Left + offset, 
						workingarea.Top + offset, 
						result.Width, result.Height );
					break;
				case 1:		// Top right
					result = new Rectangle(
						workingarea.Right - result.Width - offset,
						workingarea.Top + offset,
						result.Width, result.Height );
					break;
				case 2:		// Bottom Left
					result = new Rectangle(
						workingarea.Left + offset,
						workingarea.Bottom - result.Height - offset,
						result.Width, result.Height );
					break;
				case 3:		// Bottom Right
					result = new Rectangle(
						workingarea.Right - result.Width - offset,
						workingarea.Bottom - result.Height - offset,
						result.Width, result.Height );
					break;
			}
			
			return result;
		}

		protected override LayoutRecord CreateLayoutRecord( BaseWindow window, int position )
		{
			DebugUtil.AssertNotNull( window );
			Rectangle boundary = CalculateRectangle( window, position );
			return new LayoutRecord( window.WindowLayoutIdentifier, position, boundary );
		}
	}
}
