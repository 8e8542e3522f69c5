using System.Collections.ObjectModel;
using System.Windows;

using TORRILOR.Model;

namespace CommonUI.Util
{
    /// <summary>
    /// Keeps the queue of notification items shown by a window (tournament blasts and the like)
    /// as an attached property, made on first request.
    /// </summary>
    public static class NotificationItemHelper
    {
        /// <summary>
        /// The notification items of an element.
        /// </summary>
        public static readonly DependencyProperty NotificationItemsProperty = DependencyProperty.RegisterAttached(
            "NotificationItems", typeof(ObservableCollection<BaseNotificationItem>), typeof(NotificationItemHelper),
            new FrameworkPropertyMetadata(null));

        /// <summary>
        /// Returns the element's notification items, creating the collection the first time; null
        /// for no element.
        /// </summary>
        public static ObservableCollection<BaseNotificationItem> GetNotificationItems(DependencyObject element)
        {
            if (element == null)
            {
                return null;
            }
            ObservableCollection<BaseNotificationItem> items = (ObservableCollection<BaseNotificationItem>)element.GetValue(NotificationItemsProperty);
            if (items == null)
            {
                items = new ObservableCollection<BaseNotificationItem>();
                element.SetValue(NotificationItemsProperty, items);
            }
            return items;
        }

        /// <summary>
        /// Sets the element's notification items.
        /// </summary>
        public static void SetNotificationItems(DependencyObject element, ObservableCollection<BaseNotificationItem> value)
        {
            element.SetValue(NotificationItemsProperty, value);
        }
    }
}
