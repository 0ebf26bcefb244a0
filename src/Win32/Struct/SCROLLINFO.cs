/*
 * Mirror of the native SCROLLINFO; cbSize holds the marshalled size, and fMask selects which of
 * the later fields a call reads or fills.
 */
using System.Runtime.InteropServices;

namespace Zalteno.Controls.Win32.Struct
{
    /// <summary>
    /// GetScrollInfo 返回的滚动范围、页大小和位置。
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct SCROLLINFO
    {
        public uint cbSize;
        public uint fMask;
        public int nMin;
        public int nMax;
        public uint nPage;
        public int nPos;
        public int nTrackPos;
    }
}
