/*
 * Declares the user32, gdi32 and kernel32 functions used for custom frames, popups and off-screen
 * drawing: messaging, window placement and regions, device contexts, painting, scroll-bar queries
 * and bitmap copies. All are plain DllImports except GetClassLongPtr, which chooses the export
 * that matches the process's pointer size.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using Zalteno.Controls.Win32.Struct;

namespace Zalteno.Controls.Win32
{
    /// <summary>
    /// user32、gdi32 和 kernel32 的 API 声明。
    /// </summary>
    internal static class NativeMethods
    {
        public const int WM_KEYDOWN = 0x0100;

        #region user32

        /// <summary>
        /// The three SendMessage overloads marshal lParam as an int, as a pointer, or as a RECT
        /// passed by reference for messages that read or fill a rectangle in the caller's memory.
        /// </summary>
        [DllImport("user32.dll")]
        public static extern int SendMessage(IntPtr hWnd, int msg, int wParam, int lParam);

        [DllImport("user32.dll")]
        public static extern IntPtr SendMessage(IntPtr hWnd, int msg, int wParam, IntPtr lParam);

        [DllImport("user32.dll")]
        public static extern int SendMessage(IntPtr hWnd, int msg, int wParam, ref RECT lParam);

        /// <summary>
        /// PostMessage queues the message and returns at once, while SendMessage waits for the
        /// window procedure to finish.
        /// </summary>
        [DllImport("user32.dll")]
        public static extern bool PostMessage(IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam);

        [DllImport("user32.dll")]
        public static extern bool SetWindowPos(IntPtr hWnd, IntPtr hWndInsertAfter, int X, int Y, int cx, int cy, uint uFlags);

        [DllImport("user32.dll")]
        public static extern bool ShowWindow(IntPtr hWnd, int nCmdShow);

        /// <summary>
        /// Passing IntPtr.Zero for both rectangle and region redraws the whole client area; the ref
        /// RECT overload limits the redraw to one rectangle.
        /// </summary>
        [DllImport("user32.dll")]
        public static extern bool RedrawWindow(IntPtr hWnd, IntPtr lprcUpdate, IntPtr hrgnUpdate, uint flags);

        [DllImport("user32.dll")]
        public static extern bool RedrawWindow(IntPtr hWnd, ref RECT lprcUpdate, IntPtr hrgnUpdate, uint flags);

        [DllImport("user32.dll")]
        public static extern IntPtr GetDesktopWindow();

        [DllImport("user32.dll")]
        public static extern int SetWindowLong(IntPtr hWnd, int nIndex, int dwNewLong);

        [DllImport("user32.dll")]
        public static extern int GetWindowLong(IntPtr hWnd, int nIndex);

        /// <summary>
        /// With bRevert false, GetSystemMenu returns the window's menu handle, which
        /// TrackPopupMenuEx can show at screen coordinates.
        /// </summary>
        [DllImport("user32.dll")]
        public static extern IntPtr GetSystemMenu(IntPtr hWnd, bool bRevert);

        [DllImport("user32.dll")]
        public static extern bool TrackPopupMenuEx(IntPtr hMenu, uint uFlags, int x, int y, IntPtr hWnd, IntPtr lptpm);

        /// <summary>
        /// GetDC covers the client area, GetWindowDC the whole window including its frame, and
        /// GetDCEx can clip to a region; every DC obtained from them must go back through
        /// ReleaseDC.
        /// </summary>
        [DllImport("user32.dll")]
        public static extern IntPtr GetDC(IntPtr hWnd);

        [DllImport("user32.dll")]
        public static extern IntPtr GetDCEx(IntPtr hWnd, IntPtr hrgnClip, int flags);

        [DllImport("user32.dll")]
        public static extern IntPtr GetWindowDC(IntPtr hWnd);

        [DllImport("user32.dll")]
        public static extern int ReleaseDC(IntPtr hWnd, IntPtr hDC);

        [DllImport("user32.dll")]
        public static extern bool OffsetRect(ref RECT lprc, int dx, int dy);

        [DllImport("user32.dll")]
        public static extern bool GetScrollBarInfo(IntPtr hWnd, uint idObject, ref SCROLLBARINFO psbi);

        [DllImport("user32.dll")]
        public static extern bool GetScrollInfo(IntPtr hWnd, int fnBar, ref SCROLLINFO lpsi);

        [DllImport("user32.dll")]
        public static extern bool GetCursorPos(ref Point lpPoint);

        [DllImport("user32.dll")]
        public static extern bool PtInRect(ref RECT lprc, Point pt);

        [DllImport("user32.dll")]
        public static extern IntPtr GetParent(IntPtr hWnd);

        [DllImport("user32.dll")]
        public static extern bool ScreenToClient(IntPtr hWnd, ref Point lpPoint);

        [DllImport("user32.dll")]
        public static extern bool IsWindowVisible(IntPtr hWnd);

        [DllImport("user32.dll")]
        public static extern bool IsZoomed(IntPtr hWnd);

        [DllImport("user32.dll")]
        public static extern bool GetWindowRect(IntPtr hWnd, ref RECT lpRect);

        [DllImport("user32.dll")]
        public static extern bool DrawIconEx(IntPtr hdc, int x, int y, IntPtr hIcon, int cx, int cy, int istepIfAniCur, IntPtr hbrFlickerFreeDraw, int diFlags);

        /// <summary>
        /// 窗体类的信息；32 位进程的 user32 只有 GetClassLong。
        /// </summary>
        public static IntPtr GetClassLongPtr(IntPtr hWnd, int nIndex)
        {
            // IntPtr.Size above 4 means a 64-bit process, which reads through GetClassLongPtr;
            // otherwise the 32-bit GetClassLong result is widened into an IntPtr.
            if (IntPtr.Size > 4)
            {
                return GetClassLongPtr64(hWnd, nIndex);
            }
            return new IntPtr(GetClassLong32(hWnd, nIndex));
        }

        [DllImport("user32.dll", EntryPoint = "GetClassLongPtr")]
        private static extern IntPtr GetClassLongPtr64(IntPtr hWnd, int nIndex);

        [DllImport("user32.dll", EntryPoint = "GetClassLong")]
        private static extern int GetClassLong32(IntPtr hWnd, int nIndex);

        /// <summary>
        /// BeginPaint validates the update region and must be matched by EndPaint with the same
        /// PAINTSTRUCT.
        /// </summary>
        [DllImport("user32.dll")]
        public static extern IntPtr BeginPaint(IntPtr hWnd, ref PAINTSTRUCT ps);

        [DllImport("user32.dll")]
        public static extern bool EndPaint(IntPtr hWnd, ref PAINTSTRUCT ps);

        [DllImport("user32.dll")]
        public static extern bool ValidateRect(IntPtr hWnd, ref RECT lpRect);

        /// <summary>
        /// After a successful call the system owns hRgn, so the caller must neither delete nor
        /// reuse it.
        /// </summary>
        [DllImport("user32.dll")]
        public static extern int SetWindowRgn(IntPtr hWnd, IntPtr hRgn, bool redraw);

        #endregion


        #region gdi32

        [DllImport("gdi32.dll")]
        public static extern int SetPixel(IntPtr hdc, int x, int y, int crColor);

        /// <summary>
        /// BitBlt copies w × h pixels from hdcSrc at (xSrc, ySrc) to hdcDest at (x, y), combining
        /// them by the raster operation rop, such as SRCCOPY.
        /// </summary>
        [DllImport("gdi32.dll")]
        public static extern bool BitBlt(IntPtr hdcDest, int x, int y, int w, int h, IntPtr hdcSrc, int xSrc, int ySrc, int rop);

        [DllImport("gdi32.dll")]
        public static extern int ExcludeClipRect(IntPtr hdc, int left, int top, int right, int bottom);

        [DllImport("gdi32.dll")]
        public static extern IntPtr CreateRectRgn(int left, int top, int right, int bottom);

        /// <summary>
        /// CombineRgn writes the combination of the two source regions into an existing hrgnDest;
        /// mode selects and, or, xor, difference or copy.
        /// </summary>
        [DllImport("gdi32.dll")]
        public static extern int CombineRgn(IntPtr hrgnDest, IntPtr hrgnSrc1, IntPtr hrgnSrc2, int mode);

        [DllImport("gdi32.dll")]
        public static extern IntPtr CreateCompatibleDC(IntPtr hdc);

        [DllImport("gdi32.dll")]
        public static extern IntPtr CreateCompatibleBitmap(IntPtr hdc, int cx, int cy);

        [DllImport("gdi32.dll")]
        public static extern IntPtr SelectObject(IntPtr hdc, IntPtr h);

        [DllImport("gdi32.dll")]
        public static extern bool DeleteObject(IntPtr ho);

        [DllImport("gdi32.dll")]
        public static extern bool DeleteDC(IntPtr hdc);

        #endregion


        #region kernel32

        /// <summary>
        /// MulDiv computes nNumber × nNumerator / nDenominator through a 64-bit intermediate and
        /// rounds, so MulDiv(9, 96, 72) is 12; it returns -1 on overflow or a zero denominator.
        /// </summary>
        [DllImport("kernel32.dll")]
        public static extern int MulDiv(int nNumber, int nNumerator, int nDenominator);

        #endregion
    }
}
