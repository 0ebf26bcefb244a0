/*
 * None is zero, the value of an unset field; the rest run 1 to 5.
 */
namespace Zalteno.Controls
{
    /// <summary>
    /// 标题栏控制按钮在按钮组中的位置。
    /// </summary>
    public enum BoxOrder
    {
        None = 0,
        First,
        Middle,
        Last,
        All,
        Only
    }
}
