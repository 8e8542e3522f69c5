namespace DevComponents.WpfEditors.Primitives
{
    /// <summary>
    /// Specifies the hour period.
    /// </summary>
    public enum eHourPeriod
    {
        /// <summary>
        /// Ante meridiem
        /// </summary>
        AM,
        /// <summary>
        /// Post meridiem
        /// </summary>
        PM
    }
}
