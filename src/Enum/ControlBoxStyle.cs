/*
 * Minimize is zero and therefore the default; the others follow 1 to 5.
 */
namespace Zalteno.Controls
{
    /// <summary>
    /// 标题栏控制按钮的类型。
    /// </summary>
    public enum ControlBoxStyle
    {
        Minimize = 0,
        Maximize,
        Restore,
        Close,
        Help,
        ColorSelect
    }
}
