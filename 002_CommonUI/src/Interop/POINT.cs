/*
 * Mirrors the Win32 POINT struct: two 32-bit coordinates in X, Y order.
 */
using System.Runtime.InteropServices;

namespace CommonUI.Interop
{
    [StructLayout(LayoutKind.Sequential)]
    internal struct POINT
    {
        public int X;
        public int Y;
    }
}
