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
            if (path.PathData.Points.Length <= 0)
            {
                return false;
            }
            float srcWidth = path.PathData.Points[0].X;
            float srcHeight = path.PathData.Points[0].Y;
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
                if (pointfArray[i].X > srcWidth)
                {
                    srcWidth = pointfArray[i].X;
                }
                if (pointfArray[i].Y > srcHeight)
                {
                    srcHeight = pointfArray[i].Y;
                }
            }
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
            bool flag = ConvertToPixels(
                graphics, (minX + srcWidth) - pixelsWidth, (minY + srcHeight) - pixelsHeight, ref pixelsWidth, ref pixelsHeight);
            return flag;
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
            float srcWidth = path.PathData.Points[0].X;
            float srcHeight = path.PathData.Points[0].Y;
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
                if (pointfArray[i].X > srcWidth)
                {
                    srcWidth = pointfArray[i].X;
                }
                if (pointfArray[i].Y > srcHeight)
                {
                    srcHeight = pointfArray[i].Y;
                }
            }
            bool flag = ConvertToPixels(
                graphics, ((minX + srcWidth) - pixelsWidth), ((minY + srcHeight) - pixelsHeight), ref pixelsWidth, ref pixelsHeight);
            return flag;
        }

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
                destWidth = (0.0033333334f * dpiX) * srcWidth;
                destHeight = (0.0033333334f * dpiY) * srcHeight;
                return true;
            }
            if (pageUnit == GraphicsUnit.Millimeter)
            {
                destWidth = (0.03937008f * dpiX) * srcWidth;
                destHeight = (0.03937008f * dpiY) * srcHeight;
                return true;
            }
            return false;
        }
        #endregion
    }
}
