/*
 * Mirrors the Win32 WINDOWPLACEMENT struct, with POINT and RECT laid out inline.
 */
using System;
using System.Runtime.InteropServices;

namespace CommonUI.Interop
{
    [StructLayout(LayoutKind.Sequential)]
    internal struct WINDOWPLACEMENT
    {
        /// <summary>
        /// Win32 expects this to be set to the struct's size.
        /// </summary>
        public int Length;
        public int Flags;
        public int ShowCmd;
        public POINT MinPosition;
        public POINT MaxPosition;
        public RECT NormalPosition;
    }
}
