/*
 * A scope helper for a using block: the constructor saves the Graphics smoothing mode and switches
 * to antialiasing, and Dispose writes the saved mode back.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Zalteno.Controls
{
    /// <summary>
    /// 在生存期内把 Graphics 的 SmoothingMode 设为 AntiAlias, 释放时恢复原值.
    /// </summary>
    public class SmoothingModeGraphics : IDisposable
    {
        #region 构造函数

        public SmoothingModeGraphics(Graphics graphics)
        {
            _graphics = graphics;
            // Helpers nested on one Graphics restore correctly only when disposed in reverse
            // order.
            _oldMode = graphics.SmoothingMode;
            graphics.SmoothingMode = SmoothingMode.AntiAlias;
        }

        #endregion


        #region 公共函数

        public void Dispose()
        {
            _graphics.SmoothingMode = _oldMode;
        }

        #endregion


        Graphics _graphics;
        SmoothingMode _oldMode;
    }
}
