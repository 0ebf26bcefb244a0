namespace Zalteno.Controls
{
    /// <summary>
    /// Windows 消息。
    /// </summary>
    internal enum Messages : int
    {
        /// <summary>
        /// These match the Win32 WM_KEYDOWN and WM_MOUSEWHEEL message values and must stay in step
        /// with them.
        /// </summary>
        KEYDOWN = 0x0100,
        MOUSEWHEEL = 0x020A
    }
}
