/*
 * None is 0 and All is explicitly 1; the remaining values continue from 2 to 7.
 */
namespace Zalteno.Controls
{
    /// <summary>
    /// 建立圆角路径的样式。
    /// </summary>
    public enum RoundStyle
    {
        None = 0,
        All = 1,
        Left,
        Right,
        Top,
        Bottom,
        BottomLeft,
        BottomRight
    }
}
