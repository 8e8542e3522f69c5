using System;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;

namespace CommonUI.Util
{
    /// <summary>
    /// Walks the visual tree.
    /// </summary>
    public static class VisualTreeSearch
    {
        /// <summary>
        /// Returns the element itself or its nearest ancestor of the type, going through the visual
        /// parent and, where there is none (content elements, popups' roots), the logical parent.
        /// </summary>
        public static DependencyObject FindByParentType(this DependencyObject element, Type type)
        {
            DependencyObject current = element;
            while (current != null)
            {
                if (type.IsInstanceOfType(current))
                {
                    return current;
                }
                current = GetParent(current);
            }
            return null;
        }

        /// <summary>
        /// True when the element and all its ancestors are visible and it is on screen.
        /// </summary>
        public static bool IsReallyVisible(UIElement element)
        {
            if (element == null || !element.IsVisible)
            {
                return false;
            }
            return PresentationSource.FromVisual(element) != null;
        }

        /// <summary>
        /// Returns the first ScrollViewer in the element's visual subtree (the element included),
        /// breadth first, or null.
        /// </summary>
        public static DependencyObject GetScrollViewer(DependencyObject element)
        {
            System.Collections.Generic.Queue<DependencyObject> queue = new System.Collections.Generic.Queue<DependencyObject>();
            if (element != null)
            {
                queue.Enqueue(element);
            }
            while (queue.Count > 0)
            {
                DependencyObject current = queue.Dequeue();
                if (current is ScrollViewer)
                {
                    return current;
                }
                if (current is Visual || current is System.Windows.Media.Media3D.Visual3D)
                {
                    int count = VisualTreeHelper.GetChildrenCount(current);
                    for (int i = 0; i < count; i++)
                    {
                        queue.Enqueue(VisualTreeHelper.GetChild(current, i));
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Sets AllowsTransparency on the popup a context menu opens in. The popup is the menu's
        /// internal parent, so it is reached through reflection; the menu keeps it once created.
        /// </summary>
        public static void SetAllowsTransparencyInternal(ContextMenu menu, bool allowsTransparency)
        {
            if (menu == null)
            {
                return;
            }
            FieldInfo field = typeof(ContextMenu).GetField("_parentPopup", BindingFlags.Instance | BindingFlags.NonPublic);
            Popup popup = field != null ? field.GetValue(menu) as Popup : null;
            if (popup != null)
            {
                popup.AllowsTransparency = allowsTransparency;
                return;
            }

            // The popup is made when the menu first opens: set it then.
            RoutedEventHandler handler = null;
            handler = (sender, e) =>
            {
                menu.Opened -= handler;
                Popup created = field != null ? field.GetValue(menu) as Popup : menu.Parent as Popup;
                if (created != null)
                {
                    created.AllowsTransparency = allowsTransparency;
                }
            };
            menu.Opened += handler;
        }

        private static DependencyObject GetParent(DependencyObject current)
        {
            DependencyObject parent = null;
            if (current is Visual || current is System.Windows.Media.Media3D.Visual3D)
            {
                parent = VisualTreeHelper.GetParent(current);
            }
            if (parent == null)
            {
                parent = LogicalTreeHelper.GetParent(current);
            }
            return parent;
        }
    }
}
