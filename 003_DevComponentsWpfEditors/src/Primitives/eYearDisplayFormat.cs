namespace DevComponents.WpfEditors.Primitives
{
    /// <summary>
    /// Specifies year display format.
    /// </summary>
    public enum eYearDisplayFormat
    {
        /// <summary>
        /// Display Year using four digits
        /// </summary>
        FourDigit,
        /// <summary>
        /// Display Year using two digit
        /// </summary>
        TwoDigit,
        /// <summary>
        /// Display Year using one digit
        /// </summary>
        OneDigit
    }
}
