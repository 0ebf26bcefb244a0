/*
 * Gives a control or a native window a rounded clipping region. Both public overloads build the
 * same Region through GraphicsPathHelper.CreatePath and then differ only in how it is applied: a
 * Control gets it as its Region property, while a window handle gets it through SetWindowRgn.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Zalteno.Controls.Drawing;
using Zalteno.Controls.Win32;
using Zalteno.Controls.Win32.Struct;

namespace Zalteno.Controls
{
    /// <summary>
    /// 建立控件与窗口圆角区域的函数库.
    /// </summary>
    internal static class RegionHelper
    {
        #region 公共函数

        /// <summary>
        /// 把控件的区域设为 bounds 按 roundStyle 取圆角 radius 后的形状.
        /// </summary>
        internal static void CreateRegion(Control control, Rectangle bounds, int radius, RoundStyle roundStyle)
        {
            control.Region = CreateRegion(bounds, radius, roundStyle);
        }

        /// <summary>
        /// 把窗口的区域设为其窗口矩形按 roundStyle 取圆角 radius 后的形状(SetWindowRgn, redraw 原样传入).
        /// </summary>
        internal static void CreateRegion(IntPtr hWnd, int radius, RoundStyle roundStyle, bool redraw)
        {
            // A window region is measured from the window's own top-left corner, so only the
            // window's size is kept and the rectangle is rebuilt at 0,0.
            RECT windowRect = new RECT();
            NativeMethods.GetWindowRect(hWnd, ref windowRect);
            using (Region region = CreateRegion(new Rectangle(Point.Empty, windowRect.Size), radius, roundStyle))
            using (Graphics g = Graphics.FromHwnd(hWnd))
            {
                // Once SetWindowRgn succeeds the system owns the HRGN made by GetHrgn; only the
                // managed Region and Graphics are disposed here.
                NativeMethods.SetWindowRgn(hWnd, region.GetHrgn(g), redraw);
            }
        }

        #endregion

        #region 私有函数

        /// <summary>
        /// 整个 bounds(不收进右下边缘)按 roundStyle 取圆角后的区域.
        /// </summary>
        private static Region CreateRegion(Rectangle bounds, int radius, RoundStyle roundStyle)
        {
            using (GraphicsPath path = GraphicsPathHelper.CreatePath(bounds, radius, roundStyle, false))
            {
                return new Region(path);
            }
        }

        #endregion
    }
}
