namespace DevComponents.WpfEditors
{
    /// <summary>
    /// Specifies the tab item color.
    /// </summary>
    public enum eTabItemColor
    {
        /// <summary>
        /// No color is associated with tab item.
        /// </summary>
        Default,
        /// <summary>
        /// Tab color is set at coordinates defined by ColorTable class.
        /// </summary>
        Custom,
        /// <summary>
        /// These are named preset colours numbered after Default and Custom, so Yellow is 2 and
        /// Silver is 14.
        /// </summary>
        Yellow,
        Green,
        Red,
        Purple,
        Cyan,
        Orange,
        Magenta,
        BlueMist,
        PurpleMist,
        Tan,
        Lemon,
        Apple,
        Silver
    }
}
