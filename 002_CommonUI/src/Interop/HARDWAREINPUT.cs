/*
 * Mirrors the Win32 HARDWAREINPUT struct; sequential layout keeps its field order for marshaling.
 */
using System.Runtime.InteropServices;

namespace CommonUI.Interop
{
    [StructLayout(LayoutKind.Sequential)]
    internal struct HARDWAREINPUT
    {
        public int uMsg;
        public short wParamL;
        public short wParamH;
    }
}
