namespace DevComponents.WpfEditors
{
    /// <summary>
    /// Defines the animation type for state animation.
    /// </summary>
    public enum eStateAnimationType
    {
        /// <summary>
        /// Indicates the tab container item is scrolled from right to left
        /// </summary>
        ScrollFromRightToLeft,
        /// <summary>
        /// Indicates the tab container item is scrolled from left to right
        /// </summary>
        ScrollFromLeftToRight,
        /// <summary>
        /// Indicates the tab container item is scrolled upwards
        /// </summary>
        ScrollUpwards,
        /// <summary>
        /// Indicates the tab container item is scrolled downwards
        /// </summary>
        ScrollDownards,
        /// <summary>
        /// Indicates the tab container item is slide from right to left
        /// </summary>
        SlideFromRightToLeft,
        /// <summary>
        /// Indicates the tab container item is slide from left to right
        /// </summary>
        SlideFromLeftToRight,
        /// <summary>
        /// Indicates the tab container item is faded-in
        /// </summary>
        FadeIn
    }
}
