/*
 * Declares a test window on the custom frame window base. Its constructor only passes
 * WindowType.Unknown to the base and loads the markup-defined content.
 */
using System.Windows;
using TORRILOR;
using CommonUI;
using TORRILOR.Service;
using CommonUI.Windows;

namespace PokerClient.UI.Windows
{
	/// <summary>
	/// Interaction logic for TestWindow.xaml
	/// </summary>
	public partial class TestWindow : CommonUI.Windows.CustomFrameWindow
	{
		public TestWindow()
			: base(
				WindowType.Unknown)
		{
			InitializeComponent();
		}
	}
}
