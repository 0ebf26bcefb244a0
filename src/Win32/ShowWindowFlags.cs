namespace Zalteno.Controls.Win32
{
    /// <summary>
    /// ShowWindow 的显示方式。
    /// </summary>
    internal enum ShowWindowFlags
    {
        /// <summary>
        /// 隐藏窗体。
        /// </summary>
        SW_HIDE = 0,

        /// <summary>
        /// 显示窗体，但不激活。
        /// </summary>
        SW_SHOWNA = 8
    }
}
