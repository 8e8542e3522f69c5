namespace DevComponents.WpfEditors
{
    /// <summary>
    /// Controls how new tab items are layed out when number of tab content containers does not fit the available area.
    /// </summary>
    public enum eSuperTabControlLayoutType
    {
        /// <summary>
        /// Represents the single line tab layout
        /// </summary>
        SingleLine,
        /// <summary>
        /// Represents the single line tab layout where tab header container shrinks when there is no space available to show all tab headers
        /// </summary>
        SingleLineFit,
        /// <summary>
        /// Represents the multiline tab layout
        /// </summary>
        Multiline,
    }
}
