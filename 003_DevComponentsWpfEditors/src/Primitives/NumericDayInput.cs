using System.Windows;
using DevComponents.WpfEditors.Primitives;

namespace DevComponents.WpfEditors.Primitives
{
    /// <summary>
    /// Represents numeric day input.
    /// </summary>
    public class NumericDayInput : EditorIntegerInput, IDateTimePartInput
    {
        #region Constructor
        /// <summary>            
        /// Creates new instance of the class.
        /// </summary>            
        public NumericDayInput()
        {
            // A fixed range of 1 to 31 covers the longest month. Value is int?, so it may also be
            // null.
            this.MinValue = 1;
            this.MaxValue = 31;
        }
        #endregion

        #region IDateTimePartInput implementation
        /// <summary>
        /// Gets the DataTimePart.
        /// </summary>
        public eDateTimePart Part
        {
            get { return eDateTimePart.Day; }
        }

        #endregion
    }
}
