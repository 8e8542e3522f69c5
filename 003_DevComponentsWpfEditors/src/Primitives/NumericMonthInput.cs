using System.Windows;
using DevComponents.WpfEditors.Primitives;

namespace DevComponents.WpfEditors.Primitives
{
    /// <summary>
    /// Represents numeric month input.
    /// </summary>
    public class NumericMonthInput : EditorIntegerInput, IDateTimePartInput
    {
        #region Constructor
        /// <summary>            
        /// Creates new instance of the class.
        /// </summary>            
        public NumericMonthInput()
        {
            // Months are numbered from 1, as DateTime uses them, so the range is 1 to 12.
            MinValue = 1;
            MaxValue = 12;
        }
        #endregion

        #region IDateTimePartInput implementation

        /// <summary>
        /// Gets the DataTimePart.
        /// </summary>
        eDateTimePart IDateTimePartInput.Part
        {
            get { return eDateTimePart.Month; }
        }

        #endregion
    }
}
