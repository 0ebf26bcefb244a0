/*
 * A scope helper for a using block: the constructor saves the Graphics interpolation mode and
 * switches to high-quality bicubic, and Dispose writes the saved mode back.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Zalteno.Controls
{
    /// <summary>
    /// 在生存期内把 Graphics 的 InterpolationMode 设为 HighQualityBicubic, 释放时恢复原值.
    /// </summary>
    public class InterpolationModeGraphics : IDisposable
    {
        #region 构造函数

        public InterpolationModeGraphics(Graphics graphics)
        {
            _graphics = graphics;
            // Nested helpers on one Graphics must be disposed in reverse order to end on the first
            // saved mode.
            _oldMode = graphics.InterpolationMode;
            graphics.InterpolationMode = InterpolationMode.HighQualityBicubic;
        }

        #endregion


        #region 公共函数

        public void Dispose()
        {
            _graphics.InterpolationMode = _oldMode;
        }

        #endregion


        Graphics _graphics;
        InterpolationMode _oldMode;
    }
}
