using System;
using System.Runtime.InteropServices;

using CommonUI.Interop;

namespace CommonUI.Util
{
    /// <summary>
    /// Synthesizes mouse input through SendInput.
    /// </summary>
    public static class Win32Input
    {
        private const int INPUT_MOUSE = 0;
        private const int MOUSEEVENTF_MOVE = 0x0001;
        private const int MOUSEEVENTF_LEFTDOWN = 0x0002;
        private const int MOUSEEVENTF_LEFTUP = 0x0004;
        private const int MOUSEEVENTF_ABSOLUTE = 0x8000;
        private const int SM_CXSCREEN = 0;
        private const int SM_CYSCREEN = 1;

        /// <summary>
        /// One input event: the type, then the mouse, keyboard or hardware data.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        private struct INPUT
        {
            public int type;
            public InputUnion data;
        }

        /// <summary>
        /// The mouse, keyboard and hardware data share one place.
        /// </summary>
        [StructLayout(LayoutKind.Explicit)]
        private struct InputUnion
        {
            [FieldOffset(0)]
            public MOUSEINPUT mi;
            [FieldOffset(0)]
            public KEYBDINPUT ki;
            [FieldOffset(0)]
            public HARDWAREINPUT hi;
        }

        [DllImport("user32.dll", SetLastError = true)]
        private static extern uint SendInput(uint nInputs, INPUT[] pInputs, int cbSize);

        [DllImport("user32.dll")]
        private static extern int GetSystemMetrics(int nIndex);

        /// <summary>
        /// Moves the cursor to a point on the primary screen, in device pixels.
        /// </summary>
        public static void Move(int x, int y)
        {
            int width = Math.Max(1, GetSystemMetrics(SM_CXSCREEN) - 1);
            int height = Math.Max(1, GetSystemMetrics(SM_CYSCREEN) - 1);
            // Absolute coordinates are normalized to 0..65535 over the primary screen.
            INPUT input = MouseInput(MOUSEEVENTF_MOVE | MOUSEEVENTF_ABSOLUTE, (x * 65535) / width, (y * 65535) / height);
            Send(input);
        }

        /// <summary>
        /// Presses and releases the left button where the cursor is.
        /// </summary>
        public static void Click()
        {
            Send(MouseInput(MOUSEEVENTF_LEFTDOWN, 0, 0), MouseInput(MOUSEEVENTF_LEFTUP, 0, 0));
        }

        private static INPUT MouseInput(int flags, int dx, int dy)
        {
            INPUT input = new INPUT();
            input.type = INPUT_MOUSE;
            input.data.mi.dx = dx;
            input.data.mi.dy = dy;
            input.data.mi.dwFlags = flags;
            return input;
        }

        private static void Send(params INPUT[] inputs)
        {
            SendInput((uint)inputs.Length, inputs, Marshal.SizeOf(typeof(INPUT)));
        }
    }
}
