/*
 * Places each window diagonally down and to the right from the top-left of the first screen's
 * working area, moving by a fixed offset per position and keeping the window's current size.
 * CreateLayoutRecord rejects a null window and wraps the computed boundary with the window's
 * layout identifier and position.
 */
using System.Drawing;
using System.Windows.Forms;
using CommonUI.Windows;

namespace CommonUI.Layouts
{
	public class CascadeLayout : Layout
	{
		private const int Offset = 37;

		public CascadeLayout()
			: base( "CascadeLayout" )
		{
		}

		private Rectangle CalculateRectangle(BaseWindow window, int position)
		{
			Rectangle screen = System.Windows.Forms.Screen.AllScreens[0].WorkingArea;

			// E.g. position 2 on a working area at (0,0) gives (74,74).
			int left = screen.Left + (Offset * position);
			int top = screen.Top + (Offset * position);
			// ActualHeight and ActualWidth are doubles, so the casts drop any fractional pixels.
			int height = (int)window.ActualHeight;
			int width = (int)window.ActualWidth;

			Rectangle result = new Rectangle(left, top, width, height);

			return result;
		}

		protected override LayoutRecord CreateLayoutRecord( BaseWindow window, int position )
		{
			if ( window == null )
				throw new System.ArgumentNullException( "window" );

			Rectangle boundary = CalculateRectangle(window, position);

			return new LayoutRecord( window.WindowLayoutIdentifier, position, boundary );
		}
	}
}
