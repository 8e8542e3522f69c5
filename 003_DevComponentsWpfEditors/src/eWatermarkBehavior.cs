namespace DevComponents.WpfEditors
{
    /// <summary>
    /// Specifies the editor's water-mark behavior.
    /// </summary>
    public enum eWatermarkBehavior
    {
        /// <summary>
        /// Specifies that water-mark is hidden when editor gets the focus.
        /// </summary>
        HideOnFocus,
        /// <summary>
        /// Specifies that water-mark is hidden when editor contains value. Water-mark is automatically revealed is when editor text is cleared.
        /// </summary>
        HideNonEmpty
    }
}
