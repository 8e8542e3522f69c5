namespace DevComponents.WpfEditors
{
    /// <summary>
    /// Specifies the tab style.
    /// </summary>
    public enum eTabStyle
    {
        /// <summary>
        /// Indicates the Microsoft OneNote 2007 tab style
        /// </summary>
        OneNote2007,
        /// <summary>
        /// Indicates the Visual Studio 2008 Dockable tab style
        /// </summary>
        VisualStudio2008Dock,
        /// <summary>
        /// Indicates the Visual Studio 2008 Document tab style
        /// </summary>
        VisualStudio2008Document,
        /// <summary>
        /// Indicates the Office 2007 tab style
        /// </summary>
        Office2007,
        /// <summary>
        /// Indicates the Office 2010 Backstage Blue tab style
        /// </summary>
        Office2010BackstageBlue,
        /// <summary>
        /// Indicates the Windows Media Player 12 tab style
        /// </summary>
        WinMediaPlayer12
    }
}
