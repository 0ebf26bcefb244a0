namespace Zalteno.Controls.Win32
{
    /// <summary>
    /// SetWindowLong 的索引。
    /// </summary>
    internal enum SetWindowLong
    {
        /// <summary>
        /// 窗体的所有者。
        /// </summary>
        GWL_HWNDPARENT = -8
    }
}
