/*
 * Draws the library's shared visuals with GDI+: rounded gradient backgrounds with optional
 * highlight, glass and double border, single borders, dot grids, arrow triangles, whole images
 * with an optional colour key, and glowing text. Rounded shapes come from
 * GraphicsPathHelper.CreatePath, and GetColor derives the background's gradient stops from a
 * single base colour. The two shorter RenderBackgroundInternal overloads only fill in radius 8 and
 * base position 0.45. Pens, brushes, paths and attributes created here are disposed within the
 * same call.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Windows.Forms;
using Zalteno.Controls.Drawing;

namespace Zalteno.Controls
{
    /// <summary>
    /// 绘制背景、箭头、图像与文字的函数库.
    /// </summary>
    internal static class RenderHelper
    {
        #region 背景

        /// <summary>
        /// 绘渐变背景(圆角 8).
        /// </summary>
        internal static void RenderBackgroundInternal(Graphics g, Rectangle rect, Color baseColor, Color borderColor,
            Color innerBorderColor, RoundStyle style, bool drawBorder, bool drawGlass, LinearGradientMode mode)
        {
            RenderBackgroundInternal(g, rect, baseColor, borderColor, innerBorderColor, style, 8, drawBorder, drawGlass, mode);
        }

        /// <summary>
        /// 绘渐变背景(基色位置 0.45).
        /// </summary>
        internal static void RenderBackgroundInternal(Graphics g, Rectangle rect, Color baseColor, Color borderColor,
            Color innerBorderColor, RoundStyle style, int radius, bool drawBorder, bool drawGlass, LinearGradientMode mode)
        {
            RenderBackgroundInternal(g, rect, baseColor, borderColor, innerBorderColor, style, radius, 0.45F, drawBorder, drawGlass, mode);
        }

        /// <summary>
        /// 绘渐变背景: 基色在 basePosition 处, 前段加亮, 可选玻璃光泽、边框与内边框.
        /// </summary>
        internal static void RenderBackgroundInternal(Graphics g, Rectangle rect, Color baseColor, Color borderColor,
            Color innerBorderColor, RoundStyle style, int radius, float basePosition, bool drawBorder, bool drawGlass,
            LinearGradientMode mode)
        {
            // With a border, the shape is made one pixel narrower and shorter so the one-pixel pen
            // along the path's right and bottom edges stays inside the original rect.
            if (drawBorder)
            {
                rect.Width--;
                rect.Height--;
            }
            // Only Horizontal counts as horizontal; Vertical and both diagonal modes size the
            // highlight and the glass along the height.
            bool vertical = mode != LinearGradientMode.Horizontal;
            using (GraphicsPath path = GraphicsPathHelper.CreatePath(rect, radius, style, false))
            {
                using (LinearGradientBrush brush = new LinearGradientBrush(rect, Color.Transparent, Color.Transparent, mode))
                {
                    // The four stops for basePosition 0.45 sit at 0, 0.45, 0.5 and 1. The first
                    // two lighten baseColor by +35/+24/+9 and then +13/+8/+3 on R/G/B, the third
                    // is baseColor itself, and the last lightens by +68/+69/+54, with alpha
                    // unchanged. basePosition must stay below 0.95 to keep the positions ascending
                    // within 0..1.
                    brush.InterpolationColors = new ColorBlend()
                    {
                        Positions = new float[] { 0F, basePosition, basePosition + 0.05F, 1F },
                        Colors = new Color[] { GetColor(baseColor, 0, 35, 24, 9), GetColor(baseColor, 0, 13, 8, 3), baseColor, GetColor(baseColor, 0, 68, 69, 54) }
                    };
                    g.FillPath(brush, path);
                }

                // The clip confines the highlight and the glass to the rounded path. The state is
                // restored before the borders are stroked so the strokes are not cut by the clip.
                GraphicsState state = g.Save();
                g.SetClip(path, CombineMode.Intersect);
                // Bases with alpha 80 or less get no white highlight. The highlight covers the
                // leading basePosition share: a 20 px tall rect gets a 9 px band (int of 20 ×
                // 0.45) at its top.
                if (baseColor.A > 80)
                {
                    Rectangle top = rect;
                    if (vertical)
                    {
                        top.Height = (int)(top.Height * basePosition);
                    }
                    else
                    {
                        top.Width = (int)(top.Width * basePosition);
                    }
                    using (SolidBrush brush = new SolidBrush(Color.FromArgb(80, 255, 255, 255)))
                    {
                        g.FillRectangle(brush, top);
                    }
                }
                if (drawGlass)
                {
                    // The glass ellipse starts at basePosition and is twice the remaining length,
                    // so its centre lands on the far edge. Height 20 with 0.45 gives Y + 9, height
                    // 22 and a centre at Y + 20; the clip hides the outer half.
                    RectangleF glass = rect;
                    if (vertical)
                    {
                        glass.Y = rect.Y + rect.Height * basePosition;
                        glass.Height = (rect.Height - rect.Height * basePosition) * 2;
                    }
                    else
                    {
                        glass.X = rect.X + rect.Width * basePosition;
                        glass.Width = (rect.Width - rect.Width * basePosition) * 2;
                    }
                    using (GraphicsPath glassPath = new GraphicsPath())
                    {
                        glassPath.AddEllipse(glass);
                        using (PathGradientBrush brush = new PathGradientBrush(glassPath))
                        {
                            brush.CenterColor = Color.FromArgb(170, Color.White);
                            brush.SurroundColors = new Color[] { Color.FromArgb(0, Color.White) };
                            g.FillPath(brush, glassPath);
                        }
                    }
                }
                g.Restore(state);

                if (drawBorder)
                {
                    using (Pen pen = new Pen(borderColor))
                    {
                        g.DrawPath(pen, path);
                    }
                    // The inner border reuses the radius on a rect shrunk by one pixel on every
                    // side, so it sits directly inside the outer border.
                    rect.Inflate(-1, -1);
                    using (GraphicsPath innerPath = GraphicsPathHelper.CreatePath(rect, radius, style, false))
                    using (Pen pen = new Pen(innerBorderColor))
                    {
                        g.DrawPath(pen, innerPath);
                    }
                }
            }
        }

        /// <summary>
        /// 绘边框(路径在右下边缘内一像素).
        /// </summary>
        internal static void RenderBorder(Graphics g, Rectangle rect, Color borderColor, RoundStyle roundStyle, int radius)
        {
            // Passing true asks CreatePath for a path pulled in from the right and bottom edges,
            // so the caller need not shrink rect for a one-pixel stroke to stay inside.
            using (GraphicsPath path = GraphicsPathHelper.CreatePath(rect, radius, roundStyle, true))
            using (Pen pen = new Pen(borderColor))
            {
                g.DrawPath(pen, path);
            }
        }

        /// <summary>
        /// 在 rect 内每个 cellSize 的格子左上角绘一个点.
        /// </summary>
        internal static void RenderGrid(Graphics g, Rectangle rect, Size cellSize, Color color)
        {
            // Each dot is a square one pixel smaller than its cell (at least 1 px), and a dot is
            // drawn only where it fits. A 10 px wide rect with 4 px cells gets dots at X and X +
            // 4, because X + 8 + 3 passes the right edge. Cell sizes must be positive or the loops
            // never advance.
            Size dot = new Size(Math.Max(1, cellSize.Width - 1), Math.Max(1, cellSize.Height - 1));
            using (SolidBrush brush = new SolidBrush(color))
            {
                for (int y = rect.Y; y + dot.Height <= rect.Bottom; y += cellSize.Height)
                {
                    for (int x = rect.X; x + dot.Width <= rect.Right; x += cellSize.Width)
                    {
                        g.FillRectangle(brush, x, y, dot.Width, dot.Height);
                    }
                }
            }
        }

        /// <summary>
        /// 在基色上加减各分量(限制在 0-255).
        /// </summary>
        internal static Color GetColor(Color colorBase, int a, int r, int g, int b)
        {
            // Offsets are added per channel and clamped, so negative offsets darken: R 250 with
            // +35 gives 255, and R 10 with -20 gives 0.
            return Color.FromArgb(
                Clamp(colorBase.A + a), Clamp(colorBase.R + r), Clamp(colorBase.G + g), Clamp(colorBase.B + b));
        }

        #endregion

        #region 箭头

        /// <summary>
        /// 在 rect 的中心绘指向 direction 的小三角形.
        /// </summary>
        internal static void RenderArrowInternal(Graphics g, Rectangle rect, ArrowDirection direction, Brush brush)
        {
            float x = rect.X + rect.Width / 2F, y = rect.Y + rect.Height / 2F;
            PointF[] arrow;
            // Up and down arrows are 8 wide and 4 tall, left and right arrows 4 wide and 8 tall,
            // and each tip is 2 px from the centre. Down and any other value take the default
            // branch.
            switch (direction)
            {
                case ArrowDirection.Up:
                    arrow = new PointF[] { new PointF(x - 4, y + 2), new PointF(x + 4, y + 2), new PointF(x, y - 2) };
                    break;
                case ArrowDirection.Left:
                    arrow = new PointF[] { new PointF(x + 2, y - 4), new PointF(x + 2, y + 4), new PointF(x - 2, y) };
                    break;
                case ArrowDirection.Right:
                    arrow = new PointF[] { new PointF(x - 2, y - 4), new PointF(x - 2, y + 4), new PointF(x + 2, y) };
                    break;
                default:
                    arrow = new PointF[] { new PointF(x - 4, y - 2), new PointF(x + 4, y - 2), new PointF(x, y + 2) };
                    break;
            }
            g.FillPolygon(brush, arrow);
        }

        #endregion

        #region 图像与文字

        /// <summary>
        /// 把整幅图像绘到 rect.
        /// </summary>
        internal static void RenderImage(Graphics g, Image image, Rectangle rect)
        {
            g.DrawImage(image, rect, 0, 0, image.Width, image.Height, GraphicsUnit.Pixel);
        }

        /// <summary>
        /// 把整幅图像绘到 rect, transparent 颜色透明.
        /// </summary>
        internal static void RenderImage(Graphics g, Image image, Rectangle rect, Color transparent)
        {
            using (ImageAttributes attributes = new ImageAttributes())
            {
                attributes.SetColorKey(transparent, transparent);
                g.DrawImage(image, rect, 0, 0, image.Width, image.Height, GraphicsUnit.Pixel, attributes);
            }
        }

        /// <summary>
        /// 绘发光文字: 先用逐渐变细的半透明 glowColor 笔描文字轮廓, 再用 foreColor 绘文字.
        /// </summary>
        internal static void RenderGlowText(Graphics g, Rectangle rect, string text, Font font, Color foreColor,
            StringFormat format, Color glowColor, int glowSize)
        {
            using (new SmoothingModeGraphics(g))
            using (GraphicsPath path = new GraphicsPath())
            {
                // AddString takes the em size in world units, so points are converted with the
                // vertical DPI: 9 pt at 96 dpi gives 12.
                path.AddString(text, font.FontFamily, (int)font.Style, g.DpiY * font.SizeInPoints / 72F, rect, format);
                // Strokes run from width glowSize*2 down to 2 in steps of 2, all with alpha
                // glowColor.A*2/(glowSize+2), and the overlaps make the glow densest next to the
                // glyphs. glowSize 3 with alpha 255 gives widths 6, 4 and 2 at alpha 102; glowSize
                // 0 draws no glow.
                for (int width = glowSize * 2; width > 0; width -= 2)
                {
                    using (Pen pen = new Pen(Color.FromArgb(glowColor.A * 2 / (glowSize + 2), glowColor), width))
                    {
                        pen.LineJoin = LineJoin.Round;
                        g.DrawPath(pen, path);
                    }
                }
            }
            using (SolidBrush brush = new SolidBrush(foreColor))
            {
                g.DrawString(text, font, brush, rect, format);
            }
        }

        #endregion

        #region 私有函数

        /// <summary>
        /// Keeps a channel in 0..255, which Color.FromArgb requires.
        /// </summary>
        private static int Clamp(int value)
        {
            return Math.Min(255, Math.Max(0, value));
        }

        #endregion
    }
}
