using System;
using System.Runtime.InteropServices;

namespace RalveRo.Forms
{
    /// <summary>
    /// Win32 calls of the custom controls (device contexts to paint their borders and text on)
    /// and of debug mode (the console).
    /// </summary>
    internal static class NativeMethods
    {
        [StructLayout(LayoutKind.Sequential)]
        internal struct PAINTSTRUCT
        {
            public IntPtr hdc;
            public bool fErase;
            public int rcPaintLeft;
            public int rcPaintTop;
            public int rcPaintRight;
            public int rcPaintBottom;
            public bool fRestore;
            public bool fIncUpdate;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
            public byte[] rgbReserved;
        }

        [DllImport("user32.dll")]
        internal static extern IntPtr GetDC(IntPtr hWnd);

        [DllImport("user32.dll")]
        internal static extern int ReleaseDC(IntPtr hWnd, IntPtr hDC);

        /// <summary>
        /// Hands on to the declaration in UnsafeNativeMethods.
        /// </summary>
        internal static IntPtr BeginPaint(HandleRef hWnd, ref PAINTSTRUCT lpPaint)
        {
            return UnsafeNativeMethods.BeginPaint(hWnd, ref lpPaint);
        }

        internal static bool EndPaint(HandleRef hWnd, ref PAINTSTRUCT lpPaint)
        {
            return UnsafeNativeMethods.EndPaint(hWnd, ref lpPaint);
        }

        [DllImport("kernel32.dll")]
        internal static extern bool AttachConsole(int dwProcessId);

        [DllImport("kernel32.dll")]
        internal static extern bool AllocConsole();
    }
}
