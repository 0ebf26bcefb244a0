/*
 * Static drawing helpers for a check mark, background images and scroll bar parts.
 * DrawGradientRect and the scroll bar arrow, thumb, track and sizer functions all end in
 * DrawGradient. DrawGradient fills a rounded or square path with a linear gradient, then
 * optionally strokes an outer and an inner border. The arrow and thumb first pass through
 * DrawScrollBarPart, which fixes 4-pixel rounding and swaps colours when pressed.
 * DrawBackgroundImage narrows the clip and saves and restores the Graphics state around that.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Zalteno.Controls.Drawing;

namespace Zalteno.Controls
{
    /// <summary>
    /// 绘制选择标记、背景图像、滚动条与渐变矩形的函数库.
    /// </summary>
    internal static class ControlPaintEx
    {
        #region 公共函数

        /// <summary>
        /// 在 rect 内绘选择标记(对勾).
        /// </summary>
        internal static void DrawCheckedFlag(Graphics g, Rectangle rect, Color color)
        {
            // Three points of a tick scaled to rect. For an 18 by 18 rect at the origin they are
            // (4, 7.2), (7.2, 12) and (13.5, 4): a short stroke down, then a long one up to the
            // right.
            PointF[] points = new PointF[]
            {
                new PointF(rect.X + rect.Width / 4.5F, rect.Y + rect.Height / 2.5F),
                new PointF(rect.X + rect.Width / 2.5F, rect.Bottom - rect.Height / 3F),
                new PointF(rect.Right - rect.Width / 4F, rect.Y + rect.Height / 4.5F)
            };
            using (Pen pen = new Pen(color, 2F))
            {
                g.DrawLines(pen, points);
            }
        }

        /// <summary>
        /// 按 layout 把背景图像绘在 bounds 中, 底色为 backColor, 只绘 clipRect 内的部分.
        /// </summary>
        internal static void DrawBackgroundImage(Graphics g, Image backgroundImage, Color backColor, ImageLayout layout,
            Rectangle bounds, Rectangle clipRect)
        {
            // Saved so the clip narrowed below is undone before every return, leaving the caller's
            // Graphics as it was.
            GraphicsState state = g.Save();
            g.SetClip(clipRect, CombineMode.Intersect);
            using (SolidBrush brush = new SolidBrush(backColor))
            {
                // The back colour fills the whole clip first, so it shows wherever the image
                // leaves space, as with Center, Zoom or a small image under ImageLayout.None.
                g.FillRectangle(brush, clipRect);
            }
            Size size = backgroundImage.Size;
            // Starts at the top-left of bounds at the image's natural size. Layouts with no case
            // below, such as ImageLayout.None, draw it there unscaled.
            Rectangle rect = new Rectangle(bounds.Location, size);
            switch (layout)
            {
                case ImageLayout.Tile:
                    using (TextureBrush brush = new TextureBrush(backgroundImage, WrapMode.Tile))
                    {
                        // Moves the tile origin to the corner of bounds so tiles line up with
                        // bounds rather than with the Graphics origin.
                        brush.TranslateTransform(bounds.X, bounds.Y);
                        g.FillRectangle(brush, clipRect);
                    }
                    // This case returns early, so it must restore the state itself.
                    g.Restore(state);
                    return;
                case ImageLayout.Center:
                    // Offsets by integer halves of the spare space. A 40 by 20 image in 100 by 60
                    // bounds moves by (30, 20). A larger image gets a negative offset and is cut
                    // off by the clip.
                    rect.Offset((bounds.Width - size.Width) / 2, (bounds.Height - size.Height) / 2);
                    break;
                case ImageLayout.Stretch:
                    rect = bounds;
                    break;
                case ImageLayout.Zoom:
                    // The smaller ratio keeps the whole image inside bounds with its aspect ratio.
                    // An 80 by 80 image in 200 by 100 bounds gets scale 1.25, size 100 by 100 and
                    // offset (50, 0).
                    float scale = Math.Min((float)bounds.Width / size.Width, (float)bounds.Height / size.Height);
                    rect.Size = new Size((int)(size.Width * scale), (int)(size.Height * scale));
                    rect.Offset((bounds.Width - rect.Width) / 2, (bounds.Height - rect.Height) / 2);
                    break;
            }
            g.DrawImage(backgroundImage, rect, 0, 0, size.Width, size.Height, GraphicsUnit.Pixel);
            g.Restore(state);
        }

        /// <summary>
        /// 绘滚动条箭头按钮: 圆角渐变底(按下时颜色反转)、边框与 foreColor 箭头.
        /// </summary>
        internal static void DrawScrollBarArrow(Graphics g, Rectangle rect, Color baseColor, Color backColor,
            Color borderColor, Color innerBorderColor, Color foreColor, Orientation orientation,
            ArrowDirection arrowDirection, bool pressed)
        {
            // Shrinks one pixel on every side, so a 16 by 16 button is drawn as 14 by 14 and the
            // arrow is placed within that.
            rect.Inflate(-1, -1);
            DrawScrollBarPart(g, rect, baseColor, backColor, borderColor, innerBorderColor, orientation, pressed);
            using (SolidBrush brush = new SolidBrush(foreColor))
            {
                RenderHelper.RenderArrowInternal(g, rect, arrowDirection, brush);
            }
        }

        /// <summary>
        /// 绘滚动条滑块: 圆角渐变底(按下时颜色反转)与边框.
        /// </summary>
        internal static void DrawScrollBarThumb(Graphics g, Rectangle rect, Color baseColor, Color backColor,
            Color borderColor, Color innerBorderColor, Orientation orientation, bool pressed)
        {
            // Shrinks only across the bar's thickness, keeping the thumb's full length along it.
            if (orientation == Orientation.Horizontal)
            {
                rect.Inflate(0, -1);
            }
            else
            {
                rect.Inflate(-1, 0);
            }
            DrawScrollBarPart(g, rect, baseColor, backColor, borderColor, innerBorderColor, orientation, pressed);
        }

        /// <summary>
        /// 绘滚动条轨道: 横贯轨道的渐变与 baseColor 边框.
        /// </summary>
        internal static void DrawScrollBarTrack(Graphics g, Rectangle rect, Color baseColor, Color backColor,
            Orientation orientation)
        {
            // The gradient runs across the bar: the colour changes vertically for a horizontal bar
            // and horizontally for a vertical one.
            LinearGradientMode mode = orientation == Orientation.Horizontal ? LinearGradientMode.Vertical : LinearGradientMode.Horizontal;
            // Blend factors give the share of the end colour: 0.2 at both edges and 1 in the
            // middle. backColor therefore peaks along the centre line, with baseColor showing at
            // the sides.
            Blend blend = new Blend() { Positions = new float[] { 0F, 0.5F, 1F }, Factors = new float[] { 0.2F, 1F, 0.2F } };
            // baseColor doubles as the border colour. The inner border is off and the corners are
            // square.
            DrawGradient(g, rect, baseColor, backColor, baseColor, backColor, blend, mode, 0, RoundStyle.None, true, false);
        }

        /// <summary>
        /// 绘两个滚动条交汇处的方块.
        /// </summary>
        internal static void DrawScrollBarSizer(Graphics g, Rectangle rect, Color baseColor, Color backColor)
        {
            // Diagonal gradient from backColor to baseColor, using the brush's default blend and
            // no borders.
            DrawGradient(g, rect, backColor, baseColor, baseColor, backColor, null, LinearGradientMode.ForwardDiagonal, 0, RoundStyle.None, false, false);
        }

        /// <summary>
        /// 绘从 beginColor 到 baseColor 按 blend 渐变的矩形, 可选边框与内边框.
        /// </summary>
        internal static void DrawGradientRect(Graphics g, Rectangle rect, Color beginColor, Color baseColor,
            Color borderColor, Color innerBorderColor, Blend blend, LinearGradientMode mode, bool drawBorder,
            bool drawInnerBorder)
        {
            DrawGradient(g, rect, beginColor, baseColor, borderColor, innerBorderColor, blend, mode, 0, RoundStyle.None, drawBorder, drawInnerBorder);
        }

        #endregion

        #region 私有函数

        private static void DrawScrollBarPart(Graphics g, Rectangle rect, Color baseColor, Color backColor,
            Color borderColor, Color innerBorderColor, Orientation orientation, bool pressed)
        {
            LinearGradientMode mode = orientation == Orientation.Horizontal ? LinearGradientMode.Vertical : LinearGradientMode.Horizontal;
            // The end colour's share rises from 0 at the start to 0.6 at mid-length and 1 at the
            // far side.
            Blend blend = new Blend() { Positions = new float[] { 0F, 0.5F, 1F }, Factors = new float[] { 0F, 0.6F, 1F } };
            // Pressed swaps the begin and end colours so the gradient runs the other way. Both
            // states use 4-pixel rounding on all corners and draw both borders.
            if (pressed)
            {
                DrawGradient(g, rect, baseColor, backColor, borderColor, innerBorderColor, blend, mode, 4, RoundStyle.All, true, true);
            }
            else
            {
                DrawGradient(g, rect, backColor, baseColor, borderColor, innerBorderColor, blend, mode, 4, RoundStyle.All, true, true);
            }
        }

        private static void DrawGradient(Graphics g, Rectangle rect, Color begin, Color end, Color borderColor,
            Color innerBorderColor, Blend blend, LinearGradientMode mode, int radius, RoundStyle style,
            bool drawBorder, bool drawInnerBorder)
        {
            // The brush is sized to rect so the gradient spans the whole path. Both are disposed
            // before the borders are drawn.
            using (GraphicsPath path = GraphicsPathHelper.CreatePath(rect, radius, style, false))
            using (LinearGradientBrush brush = new LinearGradientBrush(rect, begin, end, mode))
            {
                // A null blend keeps the brush's default even transition.
                if (blend != null)
                {
                    brush.Blend = blend;
                }
                g.FillPath(brush, path);
            }
            if (drawBorder)
            {
                RenderHelper.RenderBorder(g, rect, borderColor, style, radius);
            }
            if (drawInnerBorder)
            {
                // rect is a value copy, so shrinking it here puts the inner border one pixel
                // inside the outer one without touching the caller's rectangle.
                rect.Inflate(-1, -1);
                RenderHelper.RenderBorder(g, rect, innerBorderColor, style, radius);
            }
        }

        #endregion
    }
}
