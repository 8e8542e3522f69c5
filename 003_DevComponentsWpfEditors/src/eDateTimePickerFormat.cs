namespace DevComponents.WpfEditors
{
    /// <summary>
    /// Defines expansive string representations of the date and time.
    /// </summary>
    public enum eDateTimePickerFormat
    {
        /// <summary>
        /// Custom datetime format
        /// </summary>
        Custom,
        /// <summary>
        /// long date pattern string (for example, "dddd, dd MMMM yyyy").
        /// </summary>
        Long,
        /// <summary>
        /// short date pattern string (for example, "M/d/yyyy").
        /// </summary>
        Short,
        /// <summary>
        /// long time pattern string (for example, "h:mm:ss tt").
        /// </summary>
        LongTime,
        /// <summary>
        /// short time pattern string (for example, "h:mm tt").
        /// </summary>
        ShortTime
    }
}
