/*
 * Bit flags for RedrawWindow; members can be combined with a bitwise OR.
 */
using System;

namespace Zalteno.Controls.Win32
{
    /// <summary>
    /// RedrawWindow 的标志。
    /// </summary>
    [Flags]
    internal enum RedrawWindowFlags : uint
    {
        Invalidate = 0x0001,
        Frame = 0x0400
    }
}
