using System;

namespace DevComponents.WpfEditors.Primitives
{
    /// <summary>
    /// Defines DateTime part.
    /// </summary>
    public enum eDateTimePart
    {
        /// <summary>
        /// Members take implicit values from zero in declared order, so Year is 0 and Second is 7.
        /// Reordering or inserting members changes these numbers.
        /// </summary>
        Year,
        Month,
        Day,
        DayName,
        DayOfYear,
        Hour,
        Minute,
        Second
    }

    /// <summary>
    /// Defines interface for DateTime input part.
    /// </summary>
    public interface IDateTimePartInput
    {
        /// <summary>
        /// Gets or sets the current value
        /// </summary>
        int? Value { get; set; }

        /// <summary>
        /// Gets or sets the minimum supported value.
        /// </summary>
        int MinValue { get; set; }
        /// <summary>
        /// Gets or sets the maximum supported value.
        /// </summary>
        int MaxValue { get; set; }
        /// <summary>
        /// Gets the DataTimePart.
        /// </summary>
        eDateTimePart Part { get; }
        /// <summary>
        /// Undoes the current input.
        /// </summary>
        void UndoInput();
    }
}
