namespace Zalteno.Controls.Win32
{
    /// <summary>
    /// ShowWindow 的显示方式。
    /// </summary>
    internal enum ShowWindowFlags
    {
        /// <summary>
        /// 显示窗体，但不激活。
        /// </summary>
        SW_SHOWNA = 8
    }
}
