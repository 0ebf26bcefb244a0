using System.Drawing;

namespace Zalteno.Controls.ColorManager
{
    /// <summary>
    /// 颜色函数库。
    /// </summary>
    internal static class ColorHelper
    {
        /// <summary>
        /// 得到颜色的灰度颜色（按人眼亮度加权）。
        /// </summary>
        /// <param name="color">颜色.</param>
        /// <returns>同透明度的灰色.</returns>
        public static Color GetGray(Color color)
        {
            int gray = (int)(color.R * 0.299 + color.G * 0.587 + color.B * 0.114);
            return Color.FromArgb(color.A, gray, gray, gray);
        }
    }
}
