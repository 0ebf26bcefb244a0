/*
 * Sequential layout matches the native WM_GETMINMAXINFO structure, so field order must not change;
 * Point and Size each marshal as two ints.
 */
using System.Drawing;
using System.Runtime.InteropServices;

namespace Zalteno.Controls.Win32.Struct
{
    /// <summary>
    /// WM_GETMINMAXINFO 的最大化尺寸、位置及拖动尺寸范围。
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct MINMAXINFO
    {
        public Point reserved;
        public Size maxSize;
        public Point maxPosition;
        public Size minTrackSize;
        public Size maxTrackSize;
    }
}
