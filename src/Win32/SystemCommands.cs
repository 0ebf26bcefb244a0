namespace Zalteno.Controls.Win32
{
    /// <summary>
    /// WM_SYSCOMMAND 的命令。
    /// </summary>
    internal enum SystemCommands
    {
        /// <summary>
        /// Compare against wParam ANDed with 0xFFF0, because Windows uses the low four bits.
        /// </summary>
        SC_MOVE = 0xF010
    }
}
