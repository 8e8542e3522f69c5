/*
 * Holds one shared routed UI command, owned by this class, for toggling translation debug mode.
 */
using System.Windows.Input;

namespace CommonUI
{
	public static class CommonApplicationCommands
	{
		public static ICommand ToggleTranslationDebugMode = new RoutedUICommand("ToggleTranslationDebugMode", "ToggleTranslationDebugMode", typeof(CommonApplicationCommands));
	}
}
