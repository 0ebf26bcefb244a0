/*
 * Provides static geometry helpers for the control painters. CreatePath builds square or rounded
 * rectangle outlines whose rounded corners are chosen from RoundStyle. CreateTrackBarThumbPath
 * builds a slider thumb that is either such a rounded rectangle or a five-point arrow. The two
 * measure methods find a path's extent from its points and pass it through ConvertToPixels, which
 * turns page units into device pixels using the Graphics DPI. Each returned GraphicsPath is a new
 * object that the caller should dispose.
 */
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Zalteno.Controls.Drawing
{
    /// <summary>
    /// GraphicsPath 函数库
    /// </summary>
    internal static class GraphicsPathHelper
    {
        #region 方法

        /// <summary>
        /// 测量 GraphicsPath 的大小
        /// </summary>
        public static bool MeasureGraphicsPath(
            Graphics graphics, GraphicsPath path, ref float pixelsWidth, ref float pixelsHeight)
        {
            // An empty path returns false and leaves both ref values unchanged.
            if (path.PathData.Points.Length <= 0)
            {
                return false;
            }
            // The bounds start at the first point and the loop widens them with every later point.
            float maxX = path.PathData.Points[0].X;
            float maxY = path.PathData.Points[0].Y;
            float minX = path.PathData.Points[0].X;
            float minY = path.PathData.Points[0].Y;
            int count = path.PathData.Points.Length;
            PointF[] pointfArray = path.PathData.Points;
            for (int i = 1; i < count; i++)
            {
                if (pointfArray[i].X < minX)
                {
                    minX = pointfArray[i].X;
                }
                if (pointfArray[i].Y < minY)
                {
                    minY = pointfArray[i].Y;
                }
                if (pointfArray[i].X > maxX)
                {
                    maxX = pointfArray[i].X;
                }
                if (pointfArray[i].Y > maxY)
                {
                    maxY = pointfArray[i].Y;
                }
            }
            // A negative minimum becomes its distance from the origin and a non-negative one
            // becomes 0, so the extent is maxX plus that distance. For example, X from -3 to 10
            // gives 13, and X from 4 to 10 gives 10.
            if (minX < 0f)
            {
                minX = -minX;
            }
            else
            {
                minX = 0f;
            }
            if (minY < 0f)
            {
                minY = -minY;
            }
            else
            {
                minY = 0f;
            }
            // The incoming pixelsWidth and pixelsHeight are subtracted from the extent before
            // conversion. If both are passed in as 0, the result is just the extent.
            return ConvertToPixels(
                graphics, (minX + maxX) - pixelsWidth, (minY + maxY) - pixelsHeight, ref pixelsWidth, ref pixelsHeight);
        }

        /// <summary>
        /// 测量 GraphicsPath 的大小
        /// </summary>
        public static bool MeasureGraphicsPathRealHeight(
            Graphics graphics, GraphicsPath path, ref float pixelsWidth, ref float pixelsHeight)
        {
            if (path.PathData.Points.Length <= 0)
            {
                return false;
            }
            float maxX = path.PathData.Points[0].X;
            float maxY = path.PathData.Points[0].Y;
            float minX = path.PathData.Points[0].X;
            float minY = path.PathData.Points[0].Y;
            int count = path.PathData.Points.Length;
            PointF[] pointfArray = path.PathData.Points;
            for (int i = 1; i < count; i++)
            {
                if (pointfArray[i].X < minX)
                {
                    minX = pointfArray[i].X;
                }
                if (pointfArray[i].Y < minY)
                {
                    minY = pointfArray[i].Y;
                }
                if (pointfArray[i].X > maxX)
                {
                    maxX = pointfArray[i].X;
                }
                if (pointfArray[i].Y > maxY)
                {
                    maxY = pointfArray[i].Y;
                }
            }
            // Here the minimum is added as it is: Y from 2 to 12 gives 14, and a negative minimum
            // lowers the value.
            return ConvertToPixels(
                graphics, ((minX + maxX) - pixelsWidth), ((minY + maxY) - pixelsHeight), ref pixelsWidth, ref pixelsHeight);
        }

        /// <summary>
        /// World units return false, as does any unit not handled below. Display and Pixel values
        /// pass through unchanged.
        /// </summary>
        public static bool ConvertToPixels(
            Graphics graphics, float srcWidth, float srcHeight, ref float destWidth, ref float destHeight)
        {
            GraphicsUnit pageUnit = graphics.PageUnit;
            float dpiX = graphics.DpiX;
            float dpiY = graphics.DpiY;
            if (pageUnit == GraphicsUnit.World)
            {
                return false;
            }
            if ((pageUnit == GraphicsUnit.Display) || (pageUnit == GraphicsUnit.Pixel))
            {
                destWidth = srcWidth;
                destHeight = srcHeight;
                return true;
            }
            if (pageUnit == GraphicsUnit.Point)
            {
                // A point is 1/72 inch, so at 96 dpi 72 points become 96 pixels.
                destWidth = (0.013888889f * dpiX) * srcWidth;
                destHeight = (0.013888889f * dpiY) * srcHeight;
                return true;
            }
            if (pageUnit == GraphicsUnit.Inch)
            {
                destWidth = dpiX * srcWidth;
                destHeight = dpiY * srcHeight;
                return true;
            }
            if (pageUnit == GraphicsUnit.Document)
            {
                // A Document unit is 1/300 inch, so at 96 dpi 300 units become 96 pixels.
                destWidth = (0.0033333334f * dpiX) * srcWidth;
                destHeight = (0.0033333334f * dpiY) * srcHeight;
                return true;
            }
            if (pageUnit == GraphicsUnit.Millimeter)
            {
                // A millimeter is 1/25.4 inch, so at 96 dpi 25.4 mm become 96 pixels.
                destWidth = (0.03937008f * dpiX) * srcWidth;
                destHeight = (0.03937008f * dpiY) * srcHeight;
                return true;
            }
            return false;
        }

        /// <summary>
        /// 建立带有圆角样式的矩形路径.
        /// </summary>
        /// <param name="rect">矩形.</param>
        /// <param name="radius">圆角的大小 (圆弧外接矩形的边长).</param>
        /// <param name="style">哪些角是圆角.</param>
        /// <param name="correction">是否把右边与下边收进一个像素, 使绘制的边线不被裁掉.</param>
        /// <returns>建立的路径.</returns>
        public static GraphicsPath CreatePath(Rectangle rect, int radius, RoundStyle style, bool correction)
        {
            GraphicsPath path = new GraphicsPath();
            // With correction, the right and bottom edges move in one pixel so a one-pixel pen
            // stroke stays inside rect. For example, 0,0,20,10 gives right 19 and bottom 9.
            int radiusCorrection = correction ? 1 : 0;
            int right = rect.Right - radiusCorrection;
            int bottom = rect.Bottom - radiusCorrection;
            // Each corner flag lists the styles that round that corner. BottomLeft and BottomRight
            // round only their own corner.
            bool topLeft = style == RoundStyle.All || style == RoundStyle.Left || style == RoundStyle.Top;
            bool topRight = style == RoundStyle.All || style == RoundStyle.Right || style == RoundStyle.Top;
            bool bottomRight = style == RoundStyle.All || style == RoundStyle.Right || style == RoundStyle.Bottom || style == RoundStyle.BottomRight;
            bool bottomLeft = style == RoundStyle.All || style == RoundStyle.Left || style == RoundStyle.Bottom || style == RoundStyle.BottomLeft;
            // A non-positive radius or RoundStyle.None gives a plain rectangle that uses the same
            // corrected right and bottom.
            if (radius <= 0 || style == RoundStyle.None)
            {
                path.AddRectangle(new Rectangle(rect.X, rect.Y, right - rect.X, bottom - rect.Y));
                return path;
            }
            //按顺时针方向依次加入四个角, 直角只加入角上的点.
            if (topLeft)
            {
                path.AddArc(rect.X, rect.Y, radius, radius, 180, 90);
            }
            else
            {
                // A square corner is added as a zero-length line at the corner point, so the
                // figure still passes through it in clockwise order.
                path.AddLine(rect.X, rect.Y, rect.X, rect.Y);
            }
            if (topRight)
            {
                // radius is the side of the arc's bounding square, so a value of 8 rounds a corner
                // with a 4-pixel radius.
                path.AddArc(right - radius, rect.Y, radius, radius, 270, 90);
            }
            else
            {
                path.AddLine(right, rect.Y, right, rect.Y);
            }
            if (bottomRight)
            {
                path.AddArc(right - radius, bottom - radius, radius, radius, 0, 90);
            }
            else
            {
                path.AddLine(right, bottom, right, bottom);
            }
            if (bottomLeft)
            {
                path.AddArc(rect.X, bottom - radius, radius, radius, 90, 90);
            }
            else
            {
                path.AddLine(rect.X, bottom, rect.X, bottom);
            }
            // CloseFigure adds the closing left edge. The other straight edges come from
            // GraphicsPath joining consecutive segments.
            path.CloseFigure();
            return path;
        }

        /// <summary>
        /// 建立 TrackBar 滑块的路径: 一端为指向 arrowDirection 的尖角, None 时为圆角矩形.
        /// 路径在矩形的右边与下边内一个像素.
        /// </summary>
        /// <param name="rect">滑块的矩形.</param>
        /// <param name="arrowDirection">尖角的方向.</param>
        /// <returns>建立的路径.</returns>
        public static GraphicsPath CreateTrackBarThumbPath(Rectangle rect, ThumbArrowDirection arrowDirection)
        {
            if (arrowDirection == ThumbArrowDirection.None)
            {
                // With no arrow, the thumb is a rounded rectangle with corner size 4, inset like
                // the arrow shapes.
                return CreatePath(rect, 4, RoundStyle.All, true);
            }
            float left = rect.X;
            float top = rect.Y;
            // This is the same one-pixel inset on the right and bottom as CreatePath applies with
            // correction.
            float right = rect.Right - 1;
            float bottom = rect.Bottom - 1;
            float centerX = (left + right) / 2F;
            float centerY = (top + bottom) / 2F;
            // The tip length is half the cross-axis size, so the slanted sides meet at 45°. For
            // example, rect 0,0,11,20 pointing Up gives points 5,0 10,5 10,19 0,19 0,5.
            float tipX = (right - left) / 2F;//尖角的长度, 使斜边为 45 度.
            float tipY = (bottom - top) / 2F;
            PointF[] points = null;
            switch (arrowDirection)
            {
                case ThumbArrowDirection.Up:
                    points = new PointF[] {
                        new PointF(centerX, top), new PointF(right, top + tipX), new PointF(right, bottom),
                        new PointF(left, bottom), new PointF(left, top + tipX) };
                    break;
                case ThumbArrowDirection.Down:
                    points = new PointF[] {
                        new PointF(left, top), new PointF(right, top), new PointF(right, bottom - tipX),
                        new PointF(centerX, bottom), new PointF(left, bottom - tipX) };
                    break;
                // Left and Right use tipY, half the height, in the same way.
                case ThumbArrowDirection.Left:
                    points = new PointF[] {
                        new PointF(left, centerY), new PointF(left + tipY, top), new PointF(right, top),
                        new PointF(right, bottom), new PointF(left + tipY, bottom) };
                    break;
                case ThumbArrowDirection.Right:
                    points = new PointF[] {
                        new PointF(left, top), new PointF(right - tipY, top), new PointF(right, centerY),
                        new PointF(right - tipY, bottom), new PointF(left, bottom) };
                    break;
            }
            GraphicsPath path = new GraphicsPath();
            path.AddPolygon(points);
            return path;
        }
        #endregion
    }
}
