/*
 * Special handle values used as the insert-after window for Win32 SetWindowPos: -1 and -2 set or
 * clear topmost, 0 places a window at the top of the z-order and 1 at the bottom.
 */
using System;

namespace Zalteno.Controls.Win32.Const
{
    /// <summary>
    /// ZOrder相关的HWND句柄常量
    /// </summary>
    internal static class HWND
    {
        /// <summary>
		/// 将窗体置顶
		/// </summary>
        public static readonly IntPtr HWND_TOPMOST = new IntPtr(-1);
        /// <summary>
        /// 将窗体置于所有Topmost窗体的下方
        /// </summary>
        public static readonly IntPtr HWND_NOTOPMOST = new IntPtr(-2);
        public static readonly IntPtr HWND_TOP = new IntPtr(0);
        public static readonly IntPtr HWND_BOTTOM = new IntPtr(1);
    }
}
