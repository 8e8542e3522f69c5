namespace DevComponents.WpfEditors
{
    /// <summary>
    /// Specifies the visual style for editor's controls.
    /// </summary>
    public enum eEditorsVisualStyle
    {
        /// <summary>
        /// Indicates the Office 2007 Blue visual style.
        /// </summary>
        Office2007Blue,
        /// <summary>
        /// Indicates the Office 2007 Black visual style.
        /// </summary>
        Office2007Black,
        /// <summary>
        /// Indicates the Office 2007 Silver visual style.
        /// </summary>
        Office2007Silver,
        /// <summary>
        /// Indicates the Office 2007 visual style in its default (blue) colors.
        /// </summary>
        Office2007
    }
}
