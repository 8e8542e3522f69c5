/*
 * Viewbox subclass whose Child override passes reads and writes straight to the base.
 */
using System.Windows;
using System.Windows.Controls;

namespace CommonUI.Controls
{
	public class CustomViewbox : Viewbox
	{
		public override UIElement Child
		{ 
			get { return base.Child; }
			set { base.Child = value; }
		}
	}
}
