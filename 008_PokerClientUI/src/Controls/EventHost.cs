using System.Windows;

namespace PokerClient.UI.Controls
{
    /// <summary>
    /// The one element every user label control listens on, so that a label renamed in one control
    /// reaches all the others wherever they are in the tree.
    /// </summary>
    public class EventHost : UIElement
    {
        /// <summary>
        /// Raised when a user label's text changes.
        /// </summary>
        public static readonly RoutedEvent UserLabelChangedEvent = EventManager.RegisterRoutedEvent(
            "UserLabelChanged", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(EventHost));

        /// <summary>
        /// Occurs when a user label's text changes.
        /// </summary>
        public event RoutedEventHandler UserLabelChanged
        {
            add { AddHandler(UserLabelChangedEvent, value); }
            remove { RemoveHandler(UserLabelChangedEvent, value); }
        }
    }
}
