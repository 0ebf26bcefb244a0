/*
 * Draws text as a stack of outlined, filled copies, each shifted one step further, to give an
 * extruded look. Each DrawString overload takes the step count from the larger absolute offset and
 * scales the font size with the inherited ChangeFontSize. For each step it adds the text to a
 * fresh GraphicsPath, strokes it with a round-joined pen of the inherited thickness, and fills it.
 * The fill is either a SolidBrush made from _textColor, created and disposed within each call, or
 * a caller-supplied brush that this class never disposes.
 */
namespace Zalteno.Controls.Drawing
{
    using System;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    
    /// <summary>
    /// 添加拉伸特效的文本绘制策略。
    /// </summary>
    public class ExtrudeStrategy : TextStrategyBase
    {
        /// <summary>
        /// 字体颜色。
        /// </summary>
        protected Color _textColor;
        /// <summary>
        /// 字体外边框颜色。
        /// </summary>
        protected Color _outlineColor;
        /// <summary>
        /// 横坐标偏移量，正数表示向右偏移，负数表示向左偏移。
        /// </summary>
        protected Int32 _offsetX;
        /// <summary>
        /// 纵坐标偏移量，正数表示向下偏移，负数表示向上偏移。
        /// </summary>
        protected Int32 _offsetY;

        protected Brush _textBrush;

        /// <summary>
        /// True means fill with a SolidBrush made from _textColor. False means fill with _textBrush
        /// as given.
        /// </summary>
        protected Boolean _isDrawColorText;

        /// <summary>
        /// 初始化 <see cref="ExtrudeStrategy"/> 类的新实例。
        /// </summary>
        public ExtrudeStrategy() 
            : base(2)
        {
            // This constructor passes thickness 2 and leaves both offsets at zero. DrawString then
            // computes a count of zero and draws no copies.
            _isDrawColorText = true;
        }

        /// <summary>
        /// Shared by the public constructors, which set the fill mode afterwards. On its own it
        /// leaves _isDrawColorText at false.
        /// </summary>
        protected ExtrudeStrategy(Color outlineColor, Int32 thickness,
            Int32 offsetX, Int32 offsetY) : base(thickness)
        {
            _outlineColor = outlineColor;
            _offsetX = offsetX;
            _offsetY = offsetY;
        }

        /// <summary>
        /// 初始化 <see cref="ExtrudeStrategy"/> 类的新实例。
        /// </summary>
        /// <param name="textColor">字体颜色。</param>
        /// <param name="outlineColor">字体外边框颜色。</param>
        /// <param name="thickness">边框粗细。</param>
        /// <param name="offsetX">横坐标偏移量，正数表示向右偏移，负数表示向左偏移。</param>
        /// <param name="offsetY">纵坐标偏移量，正数表示向下偏移，负数表示向上偏移。</param>
        public ExtrudeStrategy(Color textColor, Color outlineColor, Int32 thickness,
            Int32 offsetX, Int32 offsetY)
            : this(outlineColor, thickness, offsetX, offsetY)
        {
            _textColor = textColor;
            _isDrawColorText = true;
        }

        public ExtrudeStrategy(Brush textBrush, Color outlineColor, Int32 thickness,
            Int32 offsetX, Int32 offsetY)
            : this(outlineColor, thickness, offsetX, offsetY)
        {
            _textBrush = textBrush;
            // The brush stays owned by the caller, because the finally blocks dispose only brushes
            // created from _textColor.
            _isDrawColorText = false;
        }

        
        /// <summary>
        /// 在给定绘图图面上显示字符串。
        /// </summary>
        /// <param name="graphics">Graphics 对象。</param>
        /// <param name="fontFamily">字体系列。</param>
        /// <param name="fontStyle">字体样式。</param>
        /// <param name="fontSize">字体大小，单位为 Point。</param>
        /// <param name="text">要输出到的文本。</param>
        /// <param name="point">文本输出的起始点坐标。</param>
        /// <param name="textFormat"><see cref="StringFormat"/> 对象。</param>
        /// <returns>一个布尔值，表示值是否绘制成功。</returns>
        public override Boolean DrawString(Graphics graphics, FontFamily fontFamily, FontStyle fontStyle, Single fontSize,
            String text, Point point, StringFormat textFormat)
        {
            // count ends up as the larger of the two absolute offsets, one step per pixel of the
            // longer axis. For example, offsets (4, -2) give count 4, and offsets (1, 3) give
            // count 3.
            Int32 count = Math.Abs(_offsetX);
            if (Math.Abs(_offsetX) == Math.Abs(_offsetY))
            {
                count = Math.Abs(_offsetX);
            }
            else if (Math.Abs(_offsetX) > Math.Abs(_offsetY))
            {
                count = Math.Abs(_offsetX);
            }
            else if (Math.Abs(_offsetX) < Math.Abs(_offsetY))
            {
                count = Math.Abs(_offsetY);
            }

            // With the base implementation, a 10-point size becomes 12.6.
            fontSize = ChangeFontSize(fontSize);

            using (Pen outlinePen = new Pen(_outlineColor, _thickness))
            {
                outlinePen.LineJoin = LineJoin.Round;

                // The brush type can be customized.
                Brush textBrush = _isDrawColorText ? new SolidBrush(_textColor) : _textBrush;
                try
                {
                    // Copy i is shifted by i * -offset / count in integer arithmetic. Copies
                    // therefore move away from point opposite to the offset's sign, and the last
                    // one is drawn on top. For example, offsets (4, 2) with count 4 give x shifts
                    // 0, -1, -2, -3 and y shifts 0, 0, -1, -1.
                    for (Int32 i = 0; i < count; i++)
                    {
                        // The path must be recreated after each loop iteration.
                        using (GraphicsPath path = new GraphicsPath())
                        {
                            path.AddString(text, fontFamily, (Int32)fontStyle, fontSize,
                                new Point(point.X + i * -_offsetX / count, point.Y + i * -_offsetY / count), textFormat);
                            // The outline is drawn before the fill, so the fill covers the inner
                            // half of the stroke, and each later copy covers the earlier ones.
                            graphics.DrawPath(outlinePen, path);
                            graphics.FillPath(textBrush, path);
                        }
                    }
                }
                finally
                {
                    // Only the brush created above is disposed. A caller-supplied brush is left
                    // alone.
                    if (_isDrawColorText)
                    {
                        textBrush.Dispose();
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// 在给定绘图图面上显示字符串。
        /// </summary>
        /// <param name="graphics">Graphics 对象。</param>
        /// <param name="fontFamily">字体系列。</param>
        /// <param name="fontStyle">字体样式。</param>
        /// <param name="fontSize">字体大小，单位为 Point。</param>
        /// <param name="text">要输出到的文本。</param>
        /// <param name="rect">文本输出的矩形区域。</param>
        /// <param name="textFormat"><see cref="StringFormat"/> 对象。</param>
        /// <returns>一个布尔值，表示值是否绘制成功。</returns>
        public override Boolean DrawString(Graphics graphics, FontFamily fontFamily, FontStyle fontStyle, Single fontSize,
            String text, Rectangle rect, StringFormat textFormat)
        {
            // Same count rule as the point overload: the larger of the two absolute offsets.
            Int32 count = Math.Abs(_offsetX);
            if (Math.Abs(_offsetX) == Math.Abs(_offsetY))
            {
                count = Math.Abs(_offsetX);
            }
            else if (Math.Abs(_offsetX) > Math.Abs(_offsetY))
            {
                count = Math.Abs(_offsetX);
            }
            else if (Math.Abs(_offsetX) < Math.Abs(_offsetY))
            {
                count = Math.Abs(_offsetY);
            }

            fontSize = ChangeFontSize(fontSize);

            using (Pen outlinePen = new Pen(_outlineColor, _thickness))
            {
                outlinePen.LineJoin = LineJoin.Round;

                // The brush type can be customized.
                Brush textBrush = _isDrawColorText ? new SolidBrush(_textColor) : _textBrush;
                try
                {
                    for (Int32 i = 0; i < count; i++)
                    {
                        // The path must be recreated after each loop iteration.
                        using (GraphicsPath path = new GraphicsPath())
                        {
                            // The whole layout rectangle moves by the same integer step as in the
                            // point overload and keeps its width and height. Wrapping and
                            // alignment from textFormat therefore stay the same for every copy.
                            path.AddString(text, fontFamily, (Int32)fontStyle, fontSize,
                                new Rectangle(rect.X + i * -_offsetX / count, rect.Y + i * -_offsetY / count, rect.Width, rect.Height), textFormat);

                            graphics.DrawPath(outlinePen, path);
                            graphics.FillPath(textBrush, path);
                        }
                    }
                }
                finally
                {
                    if (_isDrawColorText)
                    {
                        textBrush.Dispose();
                    }
                }
            }

            return true;
        }
    }
}
