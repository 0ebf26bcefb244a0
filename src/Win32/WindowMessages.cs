namespace Zalteno.Controls.Win32
{
    /// <summary>
    /// Windows 消息。
    /// </summary>
    internal enum WindowMessages
    {
        /// <summary>
        /// A wParam of TRUE draws the caption and icon as active.
        /// </summary>
        WM_NCACTIVATE = 0x0086
    }
}
