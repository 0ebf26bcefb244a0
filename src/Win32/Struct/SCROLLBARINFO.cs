/*
 * Sequential mirror of the native structure filled by GetScrollBarInfo; by Win32 convention cbSize
 * holds the marshalled struct size before the call, and rgstate marshals inline as six ints.
 */
using System.Runtime.InteropServices;

namespace Zalteno.Controls.Win32.Struct
{
    /// <summary>
    /// GetScrollBarInfo 返回的滚动条信息。
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct SCROLLBARINFO
    {
        public int cbSize;
        public RECT rcScrollBar;
        public int dxyLineButton;
        public int xyThumbTop;
        public int xyThumbBottom;
        public int reserved;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 6)]
        public int[] rgstate;
    }
}
