// Stand-in for the third-party editors library's TabClosingRoutedEventArgs (missing from the
// first commit): data of the event raised before a tab closes.
using System.Windows;

namespace DevComponents.WpfEditors
{
    /// <summary>
    /// Provides data for the TabClosing routed event.
    /// </summary>
    public class TabClosingRoutedEventArgs : RoutedEventArgs
    {
        /// <summary>
        /// Initializes a new instance of the TabClosingRoutedEventArgs class.
        /// </summary>
        /// <param name="routedEvent">The event raised.</param>
        /// <param name="source">The tab that is closing.</param>
        public TabClosingRoutedEventArgs(RoutedEvent routedEvent, object source)
            : base(routedEvent, source)
        {
        }

        /// <summary>
        /// Gets or sets whether the tab stays open.
        /// </summary>
        public bool Cancel { get; set; }
    }
}
