/*
 * Bit flags for SetWindowPos; each member is a distinct single bit, so any of them can be ORed
 * together.
 */
using System;

namespace Zalteno.Controls.Win32
{
    /// <summary>
    /// SetWindowPos 的标志。
    /// </summary>
    [Flags]
    internal enum SetWindowPosFlags : uint
    {
        SWP_NOSIZE = 0x0001,
        SWP_NOMOVE = 0x0002,
        SWP_NOZORDER = 0x0004,
        SWP_NOACTIVATE = 0x0010,
        SWP_FRAMECHANGED = 0x0020,
        SWP_SHOWWINDOW = 0x0040,
        SWP_NOOWNERZORDER = 0x0200
    }
}
