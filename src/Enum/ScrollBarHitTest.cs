/*
 * Internal values naming scroll bar parts; None is zero, the rest 1 to 6.
 */
namespace Zalteno.Controls
{
    internal enum ScrollBarHitTest
    {
        None = 0,
        LeftArrow,
        RightArrow,
        TopArrow,
        BottomArrow,
        Thumb,
        Track
    }
}
