namespace DevComponents.WpfEditors.Primitives
{
    /// <summary>
    /// Specifies UpDown button auto-change behavior.
    /// </summary>
    public enum eUpDownButtonAutoChange
    {
        /// <summary>
        /// Automatic value change through up/down buttons is disabled
        /// </summary>
        None,
        /// <summary>
        /// When UpDown buttons are pressed it changes the focused item
        /// </summary>
        FocusedItem,
        /// <summary>
        /// When UpDown buttons are pressed is changes the previous input item in stack
        /// </summary>
        PreviousInputItem
    }
}
