using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;

namespace DevComponents.WpfEditors.Primitives
{
    /// <summary>
    /// Represents numeric day of year input.
    /// </summary>
    public class NumericDayOfYearInput : EditorIntegerInput, IDateTimePartInput
    {
        #region Constructor
        /// <summary>            
        /// Creates new instance of the class.
        /// </summary>            
        public NumericDayOfYearInput()
        {
            // The upper bound of 366 allows the last day of a leap year; ordinary years end at
            // 365.
            this.MinValue = 1;
            this.MaxValue = 366;
        }
        #endregion

        #region IDateTimePartInput implementation

        /// <summary>
        /// Gets the DataTimePart.
        /// </summary>
        eDateTimePart IDateTimePartInput.Part
        {
            get { return eDateTimePart.DayOfYear; }
        }

        #endregion
    }
}
