/*
 * Fixed IntPtr values that message handlers store in Message.Result, built once so each reply
 * reuses the same Win32 constant.
 */
using System;

namespace Zalteno.Controls.Win32
{
    /// <summary>
    /// 消息处理的返回值（Message.Result）。
    /// </summary>
    internal static class Result
    {
        public static readonly IntPtr TRUE = new IntPtr(1);
        public static readonly IntPtr FALSE = IntPtr.Zero;
        /// <summary>
        /// WM_MOUSEACTIVATE：不激活窗体，也不丢弃鼠标消息。
        /// </summary>
        public static readonly IntPtr MA_NOACTIVATE = new IntPtr(3);
    }
}
