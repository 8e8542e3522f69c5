/*
 * Walks up the WPF visual tree from an element and returns the nearest ancestor of type T. The
 * element itself is skipped, and the result is null once the root is passed.
 */
using System.Windows;
using System.Windows.Media;

namespace PokerClient.UI
{
    public static class StaticExtensions
    {
        public static T FindParent<T>(this DependencyObject dependencyObject) where T : DependencyObject
        {
            DependencyObject parent = VisualTreeHelper.GetParent(dependencyObject);
            if (parent == null)
                return null;

            T search = parent as T;
            if (search == null)
                search = FindParent<T>(parent);

            return search;
        }
    }
}
