using System.Windows;
using DevComponents.WpfEditors.Primitives;

namespace DevComponents.WpfEditors.Primitives
{
    /// <summary>
    /// Represents numeric minute input.
    /// </summary>
    public class NumericMinuteInput : EditorIntegerInput, IDateTimePartInput
    {
        #region Constructor
        /// <summary>            
        /// Creates new instance of the class.
        /// </summary>            
        public NumericMinuteInput()
        {
            // Stored minutes range from 0 to 59. Value is int?, so it may also be null.
            this.MinValue = 0;
            this.MaxValue = 59;
        }
        #endregion

        #region IDateTimePartInput implementation

        eDateTimePart IDateTimePartInput.Part
        {
            get { return eDateTimePart.Minute; }
        }

        #endregion
    }
}
