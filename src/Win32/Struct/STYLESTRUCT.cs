/*
 * Native pair of old and new style values that WM_STYLECHANGED's lParam points to.
 */
using System.Runtime.InteropServices;

namespace Zalteno.Controls.Win32.Struct
{
    /// <summary>
    /// WM_STYLECHANGED 的新旧样式。
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct STYLESTRUCT
    {
        public int styleOld;
        public int styleNew;
    }
}
