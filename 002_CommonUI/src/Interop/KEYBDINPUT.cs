/*
 * Mirrors the Win32 KEYBDINPUT struct in sequential layout for marshaling.
 */
using System;
using System.Runtime.InteropServices;

namespace CommonUI.Interop
{
    [StructLayout(LayoutKind.Sequential)]
    internal struct KEYBDINPUT
    {
        public short wVk;
        public short wScan;
        public int dwFlags;
        public int time;
        /// <summary>
        /// IntPtr keeps this field pointer sized.
        /// </summary>
        public IntPtr dwExtraInfo;
    }
}
