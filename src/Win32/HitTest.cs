/*
 * Named WM_NCHITTEST results for the caption, system menu and caption buttons.
 */
namespace Zalteno.Controls.Win32
{
    /// <summary>
    /// WM_NCHITTEST 的返回值。
    /// </summary>
    internal enum HitTest
    {
        HTCAPTION = 2,
        HTSYSMENU = 3,
        HTMINBUTTON = 8,
        HTMAXBUTTON = 9,
        HTCLOSE = 20
    }
}
