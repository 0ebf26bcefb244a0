/*
 * Native layout for WM_NCCALCSIZE: three RECTs then a pointer-sized field, so field order and
 * types must match the Win32 struct.
 */
using System;
using System.Runtime.InteropServices;

namespace Zalteno.Controls.Win32.Struct
{
    /// <summary>
    /// WM_NCCALCSIZE 的窗体矩形及客户区矩形。
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct NCCALCSIZE_PARAMS
    {
        public RECT rgrc0;
        public RECT rgrc1;
        public RECT rgrc2;
        public IntPtr lppos;
    }
}
