namespace Zalteno.Controls
{
    /// <summary>
    /// WM_NCHITTEST 的返回值。
    /// </summary>
    internal static class WHITTESTCODE
    {
        /// <summary>
        /// The Win32 value for a point inside the client area, which must match what the system
        /// expects.
        /// </summary>
        public const int HTCLIENT = 1;
    }
}
