namespace DevComponents.WpfEditors
{
    /// <summary>
    /// Specifies the tab item state.
    /// </summary>
    public enum eTabItemState
    {
        /// <summary>
        /// Tab item is in normal state
        /// </summary>
        Normal,
        /// <summary>
        /// Tab item is in normal, equal to SuperTabItem.Normal, state but mouse hovers the item
        /// </summary>
        NormalMouseOver,
        /// <summary>
        /// Tab item is in selected state, this means Content is visible. Same as SuperTabItem.Selected state.
        /// </summary>
        Selected,
        /// <summary>
        /// Tab item is in selected, equal to SuperTabItem.Selected, state but mouse hovers the item
        /// </summary>
        SelectedMouseOver
    }
}
