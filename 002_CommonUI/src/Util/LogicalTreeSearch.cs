using System;
using System.Windows;
using System.Windows.Media;

namespace CommonUI.Util
{
    /// <summary>
    /// Walks up the logical tree.
    /// </summary>
    public static class LogicalTreeSearch
    {
        /// <summary>
        /// Returns the element itself or its nearest logical ancestor that is of the type (a class
        /// or an interface), or null.
        /// </summary>
        /// <param name="element">Where the search starts.</param>
        /// <param name="type">The type looked for.</param>
        /// <param name="useVisualParent">True to continue through the visual parent where an
        /// element has no logical parent (templates, content presenters).</param>
        public static object SearchForParentType(DependencyObject element, Type type, bool useVisualParent)
        {
            DependencyObject current = element;
            while (current != null)
            {
                if (type.IsInstanceOfType(current))
                {
                    return current;
                }

                DependencyObject parent = LogicalTreeHelper.GetParent(current);
                if (parent == null && useVisualParent && (current is Visual || current is System.Windows.Media.Media3D.Visual3D))
                {
                    parent = VisualTreeHelper.GetParent(current);
                }
                current = parent;
            }
            return null;
        }
    }
}
