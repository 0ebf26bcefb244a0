namespace Zalteno.Controls
{
    /// <summary>
    /// FormWndlessAvatar 非窗口头像控件（圆角边框的图片）。
    /// <para>FormWndlessAvatar Non-window avatar control (an image in a rounded frame).</para>
    /// </summary>
    internal class FormWndlessAvatar : FormWndlessImage
    {
    }
}
