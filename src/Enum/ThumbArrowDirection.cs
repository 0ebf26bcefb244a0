/*
 * Internal arrow directions; None is zero, then Up, Down, Left, Right as 1 to 4.
 */
namespace Zalteno.Controls
{
    internal enum ThumbArrowDirection
    {
        None = 0,
        Up,
        Down,
        Left,
        Right
    }
}
