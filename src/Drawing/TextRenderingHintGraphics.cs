/*
 * A scope helper for a using block: the constructor saves the Graphics text rendering hint and
 * switches to antialiasing, and Dispose writes the saved hint back.
 */
using System;
using System.Drawing;
using System.Drawing.Text;

namespace Zalteno.Controls
{
    /// <summary>
    /// 在生存期内把 Graphics 的 TextRenderingHint 设为 AntiAlias, 释放时恢复原值.
    /// </summary>
    public class TextRenderingHintGraphics : IDisposable
    {
        #region 构造函数

        public TextRenderingHintGraphics(Graphics graphics)
        {
            _graphics = graphics;
            // Helpers nested on one Graphics restore correctly only when disposed in reverse
            // order.
            _oldHint = graphics.TextRenderingHint;
            graphics.TextRenderingHint = TextRenderingHint.AntiAlias;
        }

        #endregion


        #region 公共函数

        public void Dispose()
        {
            _graphics.TextRenderingHint = _oldHint;
        }

        #endregion


        Graphics _graphics;
        TextRenderingHint _oldHint;
    }
}
