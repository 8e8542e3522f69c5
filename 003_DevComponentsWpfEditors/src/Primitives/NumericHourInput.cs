using System.Windows;
using DevComponents.WpfEditors.Primitives;

namespace DevComponents.WpfEditors.Primitives
{
    /// <summary>
    /// Represents numeric hour input.
    /// </summary>
    public class NumericHourInput : EditorIntegerInput, IDateTimePartInput
    {
        #region Private variables
        /// <summary>
        /// Value is always kept in the 0 to 23 range; the 12-hour format changes only what is drawn
        /// and measured.
        /// </summary>
        private bool _Is24HourFormat = true;
        #endregion

        #region Constructor
        /// <summary>            
        /// Creates new instance of the class.
        /// </summary>            
        public NumericHourInput()
        {
            this.MinValue = 0;
            this.MaxValue = 23;
        }
        #endregion

        #region Public properties
        /// <summary>
        /// Specifies whether time is represented in 24 hour format. Defaults to true.
        /// </summary>
        public bool Is24HourFormat
        {
            get { return _Is24HourFormat; }
            set
            {
                if (_Is24HourFormat != value)
                {
                    _Is24HourFormat = value;
                    OnIs24HourFormatChanged();
                }
            }
        }
        /// <summary>
        /// Switching format can change the text width, for example 23 becomes 11. So both measure
        /// and render are redone.
        /// </summary>
        private void OnIs24HourFormatChanged()
        {
            InvalidateMeasure();
            InvalidateVisual();
        }

        /// <summary>
        /// Returns value used for rendering.
        /// </summary>
        /// <returns></returns>
        protected override int? GetRenderValue()
        {
            return GetDisplayValue();
        }

        /// <summary>
        /// Gets the value used for measure operation.
        /// </summary>
        /// <returns></returns>
        protected override int? GetMeasureValue()
        {
            return GetDisplayValue();
        }

        /// <summary>
        /// In 12-hour format, 0 maps to 12, 13 to 23 map to 1 to 11, and 1 to 12 stay as they are.
        /// For example, 15 shows as 3. A null value passes through unchanged.
        /// </summary>
        private int? GetDisplayValue()
        {
            int? value = this.Value;
            if (!value.HasValue || Is24HourFormat)
                return value;

            if (value == 0)
                return 12;

            if (value > 12)
                return value.Value - 12;
            return value;
        }

        /// <summary>
        /// Gets the hour period.
        /// </summary>
        public eHourPeriod Period
        {
            get
            {
                // A null value compares false against 12, so an empty input reports AM.
                int? value = this.Value;
                if (value >= 12)
                    return eHourPeriod.PM;
                return eHourPeriod.AM;
            }
        }
        #endregion

        #region Internal logic

        /// <summary>
        /// Validates the new input characters stack.
        /// </summary>
        /// <param name="s">Current input string.</param>
        protected override bool ValidateNewInputStack(string s)
        {
            if (!_Is24HourFormat && s.Length > 0)
            {
                int value = 0;
                if (int.TryParse(s, out value))
                {
                    if (value < 0 && value > 24)
                        return false;
                }
            }
            return base.ValidateNewInputStack(s);
        }
        #endregion

        #region IDateTimePartInput implementation

        eDateTimePart IDateTimePartInput.Part
        {
            get { return eDateTimePart.Hour; }
        }
        #endregion
    }
}
