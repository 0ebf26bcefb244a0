/*
 * Native edge-based rectangle (left, top, right, bottom) for interop structs, with conversions to
 * and from System.Drawing.Rectangle, which stores a location plus a size.
 */
using System.Drawing;
using System.Runtime.InteropServices;

namespace Zalteno.Controls.Win32.Struct
{
    /// <summary>
    /// Win32 矩形（左、上、右、下）。
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct RECT
    {
        public int Left;
        public int Top;
        public int Right;
        public int Bottom;

        #region 构造函数

        public RECT(int left, int top, int right, int bottom)
        {
            Left = left;
            Top = top;
            Right = right;
            Bottom = bottom;
        }

        #endregion


        #region 公共属性

        public Rectangle Rect
        {
            get { return Rectangle.FromLTRB(Left, Top, Right, Bottom); }
        }

        public Size Size
        {
            // Width and height are edge differences: RECT(10, 20, 110, 70) gives 100 by 50, and
            // swapped edges give negative sizes.
            get { return new Size(Right - Left, Bottom - Top); }
        }

        #endregion


        #region 公共函数

        /// <summary>
        /// Round-trips with Rect, because Rectangle.Right and Bottom are X + Width and Y + Height.
        /// </summary>
        public static RECT FromRectangle(Rectangle rect)
        {
            return new RECT(rect.Left, rect.Top, rect.Right, rect.Bottom);
        }

        #endregion
    }
}
