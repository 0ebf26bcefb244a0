using System.Drawing;
using System.Windows.Forms;

namespace Zalteno.Controls
{
    /// <summary>
    /// 布局函数库(同 WinForms 内部的 LayoutUtils).
    /// </summary>
    internal static class LayoutUtils
    {
        #region 公共函数

        /// <summary>
        /// 按 padding 缩小矩形.
        /// </summary>
        internal static Rectangle DeflateRect(Rectangle rect, Padding padding)
        {
            rect.X += padding.Left;
            rect.Y += padding.Top;
            // Horizontal is Left plus Right, so padding wider than rect leaves a negative width.
            rect.Width -= padding.Horizontal;
            rect.Height -= padding.Vertical;
            return rect;
        }

        /// <summary>
        /// 把 bounds 在 withinBounds 中左右镜像(从右到左布局).
        /// </summary>
        internal static Rectangle RTLTranslate(Rectangle bounds, Rectangle withinBounds)
        {
            // Only X changes. For example, withinBounds width 100 and bounds X 10, width 20 gives
            // X 70.
            bounds.X = withinBounds.Width - bounds.Right;
            return bounds;
        }

        #endregion
    }
}
