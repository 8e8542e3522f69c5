using System.Windows;
using DevComponents.WpfEditors.Primitives;

namespace DevComponents.WpfEditors.Primitives
{
    /// <summary>
    /// Represents numeric second input.
    /// </summary>
    public class NumericSecondInput : EditorIntegerInput, IDateTimePartInput
    {
        #region Constructor
        /// <summary>            
        /// Creates new instance of the class.
        /// </summary>            
        public NumericSecondInput()
        {
            // Stored seconds range from 0 to 59. Value is int?, so it may also be null.
            this.MinValue = 0;
            this.MaxValue = 59;
        }
        #endregion

        #region IDateTimePartInput implementation

        eDateTimePart IDateTimePartInput.Part
        {
            get { return eDateTimePart.Second; }
        }

        #endregion
    }
}
