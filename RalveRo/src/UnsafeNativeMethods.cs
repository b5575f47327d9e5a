/*
 * Declares the user32 BeginPaint and EndPaint entry points, which bracket the painting of a window
 * and share one PAINTSTRUCT, with unmanaged-code security checks suppressed.
 */
namespace RalveRo
{
    using System;
    using System.Runtime.InteropServices;
    using System.Security;

    [SuppressUnmanagedCodeSecurity]
    internal static class UnsafeNativeMethods
    {
        [DllImport("user32.dll", CharSet=CharSet.Auto)]
        internal static extern IntPtr BeginPaint(HandleRef hWnd, [In, Out] ref Forms.NativeMethods.PAINTSTRUCT lpPaint);

        [DllImport("user32.dll", CharSet=CharSet.Auto)]
        internal static extern bool EndPaint(HandleRef hWnd, ref Forms.NativeMethods.PAINTSTRUCT lpPaint);
    }
}
