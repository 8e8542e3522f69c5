using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

namespace DevComponents.WpfSchedule
{
    /// <summary>
    /// Represents children UI elements collection of the <see cref="MonthWeekPart"/> control.
    /// </summary>
    public class MonthWeekPartUIElementCollection: UIElementCollection
    {
        private MonthWeekPart _LogicalParent;
        /// <summary>
        /// Initializes a new instance of the <see cref="MonthWeekPartUIElementCollection"/> class.
        /// </summary>
        /// <param name="visualParent">Visual parent.</param>
        /// <param name="logicalParent">Logical parent.</param>
        public MonthWeekPartUIElementCollection(UIElement visualParent, FrameworkElement logicalParent)
            :base(visualParent, null)
        {
            // The base gets a null logical parent, so it never sets logical parents itself. This
            // class does that for AppointmentView elements only, and only when logicalParent is a
            // MonthWeekPart.
            _LogicalParent = logicalParent as MonthWeekPart;
        }

        /// <summary>
        /// Adds a UIElement to the collection.
        /// </summary>
        /// <param name="element">UIElement to add. Cannot be null.</param>
        /// <returns></returns>
        public override int Add(UIElement element)
        {
            if (_LogicalParent != null && element as AppointmentView != null)
            {
                _LogicalParent.SetLogicalParent(element);
            }
            return base.Add(element);
        }

        /// <summary>
        /// Removes UIElement from the collection.
        /// </summary>
        /// <param name="element">UIElement to remove.</param>
        public override void Remove(UIElement element)
        {
            // The element is taken out of the visual collection before its logical link to the
            // panel is removed.
            base.Remove(element);
            if (_LogicalParent != null && element as AppointmentView != null)
            {
                _LogicalParent.ClearLogicalParent(element);
            }
        }
    }
}
