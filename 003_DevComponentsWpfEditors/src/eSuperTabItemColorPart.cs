namespace DevComponents.WpfEditors
{
    /// <summary>
    /// Defines the color parts of a tab item.
    /// </summary>
    public enum eSuperTabItemColorPart
    {
        /// <summary>
        /// Gets or sets the background color of the tab item.
        /// </summary>
        Background,
        /// <summary>
        /// Gets or sets the border color of the tab item.
        /// </summary>
        Border,
        /// <summary>
        /// Gets or sets the color of the current tab items inner border.
        /// </summary>
        BorderInner,
        /// <summary>
        /// Gets or sets the color of the font for the tab item.
        /// </summary>
        Foreground,
        /// <summary>
        /// Gets or sets the background color of the content.
        /// </summary>
        ContentBackground,
        /// <summary>
        /// Gets or sets the color of the content container border.
        /// </summary>
        ContentBorder,
        /// <summary>
        /// Gets or sets the color of the content container inner border.
        /// </summary>
        ContentInnerBorder
    }
}
