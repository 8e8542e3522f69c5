using System.Windows.Input;

namespace CommonUI.Windows
{
    /// <summary>
    /// The commands a custom window frame's title bar buttons send.
    /// </summary>
    public static class CustomWindowCommands
    {
        /// <summary>Minimizes the window.</summary>
        public static readonly RoutedUICommand MinimizeWindow = new RoutedUICommand("Minimize", "MinimizeWindow", typeof(CustomWindowCommands));

        /// <summary>Maximizes the window, or restores it when maximized.</summary>
        public static readonly RoutedUICommand MaximizeWindow = new RoutedUICommand("Maximize", "MaximizeWindow", typeof(CustomWindowCommands));
    }
}
