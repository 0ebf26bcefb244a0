namespace Zalteno.Controls.Win32
{
    /// <summary>
    /// 滚动条消息 WM_HSCROLL / WM_VSCROLL 的请求码。
    /// </summary>
    internal static class SB
    {
        /// <summary>
        /// THUMBTRACK arrives while the thumb is dragged; THUMBPOSITION arrives once it is
        /// released.
        /// </summary>
        public const int THUMBPOSITION = 4;
        public const int THUMBTRACK = 5;
    }
}
