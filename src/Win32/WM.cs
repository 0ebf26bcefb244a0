/*
 * Message codes kept as int constants so they compare directly with Message.Msg, which is an int,
 * without casts.
 */
namespace Zalteno.Controls.Win32
{
    /// <summary>
    /// Windows 消息。
    /// </summary>
    internal static class WM
    {
        public const int ERASEBKGND = 0x0014;
        public const int SETCURSOR = 0x0020;
        public const int STYLECHANGED = 0x007D;
        public const int NCPAINT = 0x0085;
        public const int CTLCOLORSCROLLBAR = 0x0137;
        public const int CAPTURECHANGED = 0x0215;
        public const int NCMOUSELEAVE = 0x02A2;
    }
}
