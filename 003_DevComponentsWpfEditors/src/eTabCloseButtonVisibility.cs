namespace DevComponents.WpfEditors
{
	/// <summary>
	/// Specifies how close button which closes the tab item is visible.
	/// </summary>
    public enum eTabCloseButtonVisibility
    {
        /// <summary>
        /// Inherits behavior from parent tab control. Parent tab control close button visibility will be used
        /// </summary>
        Inherit,
        /// <summary>
        /// Tab item close button is always hidden
        /// </summary>
        Hidden,
        /// <summary>
        /// Tab item close button is always visible
        /// </summary>
        Visible,
        /// <summary>
        /// Tab item close button is only visible when user hovers the mouse over the item
        /// </summary>
        VisibleOnMouseOver
    }
}
