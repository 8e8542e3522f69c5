using System;

namespace CommonUI.Windows
{
    /// <summary>
    /// The native window style bits (WS_*).
    /// </summary>
    [Flags]
    public enum WindowStyles : uint
    {
        /// <summary>Maximize box.</summary>
        WS_MAXIMIZEBOX = 0x00010000,
        /// <summary>Minimize box.</summary>
        WS_MINIMIZEBOX = 0x00020000,
        /// <summary>Sizing border.</summary>
        WS_THICKFRAME = 0x00040000,
        /// <summary>System menu, and with it the close button.</summary>
        WS_SYSMENU = 0x00080000,
        /// <summary>Title bar.</summary>
        WS_CAPTION = 0x00C00000
    }
}
