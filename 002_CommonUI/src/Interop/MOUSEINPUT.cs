/*
 * Mirrors the Win32 MOUSEINPUT struct in sequential layout; dwExtraInfo is an IntPtr, so it stays
 * pointer sized.
 */
using System;
using System.Runtime.InteropServices;

namespace CommonUI.Interop
{
    [StructLayout(LayoutKind.Sequential)]
    internal struct MOUSEINPUT
    {
        public int dx;
        public int dy;
        public int mouseData;
        public int dwFlags;
        public int time;
        public IntPtr dwExtraInfo;
    }
}
