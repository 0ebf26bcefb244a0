/*
 * Win32 message identifiers used for custom frame handling, with the same numeric values as
 * Windows so they can be compared directly with Message.Msg, plus the class-icon index for
 * GetClassLongPtr.
 */
namespace Zalteno.Controls.Win32
{
    /// <summary>
    /// 窗体非客户区处理用到的 Windows 消息及索引常量。
    /// </summary>
    internal static class NativeConstants
    {
        public const int WM_SIZE = 0x0005;
        public const int WM_ACTIVATE = 0x0006;
        public const int WM_SETCURSOR = 0x0020;
        public const int WM_GETMINMAXINFO = 0x0024;
        public const int WM_GETICON = 0x007F;
        public const int WM_NCCALCSIZE = 0x0083;
        public const int WM_NCHITTEST = 0x0084;
        public const int WM_NCPAINT = 0x0085;
        public const int WM_NCACTIVATE = 0x0086;
        public const int WM_NCMOUSEMOVE = 0x00A0;
        public const int WM_NCLBUTTONUP = 0x00A2;
        public const int WM_SYSCOMMAND = 0x0112;

        /// <summary>
        /// GetClassLongPtr 的索引：窗体类的图标。
        /// </summary>
        public const int GCL_HICON = -14;
    }
}
