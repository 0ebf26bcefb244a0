using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;

namespace Zalteno.Controls.Drawing
{
    /// <summary>
    /// 带外围描绘线的描绘文本的策略类。
    /// <para>With peripheral depicted in lines of depicting of text strategy.</para>
    /// </summary>
    public class TextDoubleOutlineStrategy : TextStrategyBase
    {

        #region Protected Fields

        /// <summary>
        /// 文字的颜色。
        /// <para>Text Color.</para>
        /// </summary>
        protected Color _textColor;

        /// <summary>
        /// 文字内外围描绘线的颜色。
        /// <para>Text of color the inner depicted line.</para>
        /// </summary>
        protected Color _outlineColor1;

        /// <summary>
        /// 文字外围描绘线的颜色。
        /// <para>Text color of depicted line around.</para>
        /// </summary>
        protected Color _outlineColor2;

        /// <summary>
        /// 文字内围描绘线的线宽。
        /// <para>Text and around the depicted line width line.</para>
        /// </summary>
        protected int _thickness1;

        /// <summary>
        /// 文字外围描绘线的线宽。
        /// <para>Text around the depicted line width line.</para>
        /// </summary>
        protected int _thickness2;

        /// <summary>
        /// 用于绘制文字的画刷。
        /// <para>Text drawing brushes.</para>
        /// </summary>
        protected Brush _textBrush;

        /// <summary>
        /// 是否使用自定义颜料画文字的指示符。
        /// <para>Whether to use the custom color letters drawn characters.</para>
        /// </summary>
        protected bool _isDrawColorText;
        #endregion Protected Fields

        #region Public Constructors

        /// <summary>
        /// 带外围描绘线的描绘文本的策略类构造函数。
        /// <para>Television with a line depicted around the Narrow the text of the constructor.</para>
        /// </summary>
        public TextDoubleOutlineStrategy()
            : base(4)
        {
            // These defaults add up to the 4 passed to the base, which becomes the width of the
            // outer pen.
            this._thickness1 = 2;
            this._thickness2 = 2;
            this._isDrawColorText = true;
        }
        #endregion Public Constructors

        #region Protected Constructors

        /// <summary>
        /// 带外围描绘线的描绘文本的策略类构造函数。
        /// <para>Around the depicted line with television around the Narrow the text of the constructor.</para>
        /// </summary>
        /// <param name="outlineColor1">文字内围描绘线的颜色，文字的外围</param>
        /// <param name="outlineColor2">文字外外围描绘线的颜色</param>
        /// <param name="thickness1">文字内围描绘线的线宽</param>
        /// <param name="thickness2">文字外外围描绘线的线宽</param>
        protected TextDoubleOutlineStrategy(Color outlineColor1, Color outlineColor2, int thickness1, int thickness2)
            : base(thickness1 + thickness2)
        {
            // The base thickness is thickness1 + thickness2, the full width of the outer stroke.
            // _isDrawColorText stays false here; the public constructors set it.
            this._outlineColor1 = outlineColor1;
            this._outlineColor2 = outlineColor2;
            this._thickness1 = thickness1;
            this._thickness2 = thickness2;
        }
        #endregion Protected Constructors

        #region Public Constructors

        /// <summary>
        /// 带外围描绘线的描绘文本的策略类构造函数。
        /// <para>Constructor depicted strategy of drawing text with a line around the class.</para>
        /// </summary>
        /// <param name="textColor">文字的颜色</param>
        /// <param name="outlineColor1">文字内围描绘线的颜色，文字的外围</param>
        /// <param name="outlineColor2">文字外外围描绘线的颜色</param>
        /// <param name="thickness1">文字内围描绘线的线宽</param>
        /// <param name="thickness2">文字外外围描绘线的线宽</param>
        public TextDoubleOutlineStrategy(Color textColor, Color outlineColor1, Color outlineColor2, int thickness1, int thickness2)
            : this(outlineColor1, outlineColor2, thickness1, thickness2)
        {
            this._textColor = textColor;
            this._isDrawColorText = true;
        }

        /// <summary>
        /// 带外围描绘线的描绘文本的策略类构造函数。
        /// <para>Constructor depicted strategy of drawing text with a line around the class.</para>
        /// </summary>
        /// <param name="textBrush">用于绘制文字的画刷</param>
        /// <param name="outlineColor1">文字内围描绘线的颜色，文字的外围</param>
        /// <param name="outlineColor2">文字外外围描绘线的颜色</param>
        /// <param name="thickness1">文字内围描绘线的线宽</param>
        /// <param name="thickness2">文字外外围描绘线的线宽</param>
        public TextDoubleOutlineStrategy(Brush textBrush, Color outlineColor1, Color outlineColor2, int thickness1, int thickness2)
            : this(outlineColor1, outlineColor2, thickness1, thickness2)
        {
            this._textBrush = textBrush;
            this._isDrawColorText = false;
        }
        #endregion Public Constructors

        #region Public Methods

        /// <summary>
        /// 使用此策略类进行绘制文字。
        /// <para>Using the Whole text for drawing.</para>
        /// </summary>
        /// <param name="graphics">System.Drawing.Graphics</param>
        /// <param name="fontFamily">System.Drawing.FontFamily</param>
        /// <param name="fontStyle">System.Drawing.FontStyle</param>
        /// <param name="fontSize">float</param>
        /// <param name="text">String</param>
        /// <param name="point">System.Drawing.Point</param>
        /// <param name="textFormat">System.Drawing.StringFormat</param>
        /// <returns>System.Boolean</returns>
        public override bool DrawString(Graphics graphics, FontFamily fontFamily, FontStyle fontStyle, float fontSize, string text, Point point, StringFormat textFormat)
        {
            using (GraphicsPath textPath = new GraphicsPath())
            {
                // The path is built at the adjusted font size and disposed after drawing. The
                // return value is always true.
                textPath.AddString(text, fontFamily, (int)fontStyle, ChangeFontSize(fontSize), point, textFormat);
                DrawString(graphics, textPath);
            }

            return true;

        }

        /// <summary>
        /// 使用此策略类进行绘制文字。
        /// <para>Using the Whole text for drawing.</para>
        /// </summary>
        /// <param name="graphics">System.Drawing.Graphics</param>
        /// <param name="fontFamily">System.Drawing.FontFamily</param>
        /// <param name="fontStyle">System.Drawing.FontStyle</param>
        /// <param name="fontSize">float</param>
        /// <param name="text">String</param>
        /// <param name="rect">System.Drawing.Rectangle</param>
        /// <param name="textFormat">System.Drawing.StringFormat</param>
        /// <returns>System.Boolean</returns>
        public override bool DrawString(Graphics graphics, FontFamily fontFamily, FontStyle fontStyle, float fontSize, string text, Rectangle rect, StringFormat textFormat)
        {
            using (GraphicsPath textPath = new GraphicsPath())
            {
                textPath.AddString(text, fontFamily, (int)fontStyle, ChangeFontSize(fontSize), rect, textFormat);
                DrawString(graphics, textPath);
            }

            return true;
        }
        #endregion Public Methods

        #region Private Methods

        private void DrawString(Graphics graphics, GraphicsPath path)
        {
            // The outer color is stroked first at the combined width, then the inner color at
            // thickness1 over the same path, leaving only a band of outer color. Pens are centered
            // on the path: with widths 2 and 2, the outer pen spans 4 and the inner 2, so each
            // side shows 1 pixel of outer color beyond 1 pixel of inner color.
            using (Pen outlinePenWhole = new Pen(_outlineColor2, _thickness))
            {
                outlinePenWhole.LineJoin = LineJoin.Round;
                graphics.DrawPath(outlinePenWhole, path);
                outlinePenWhole.Color = _outlineColor1;
                outlinePenWhole.Width = _thickness1;
                graphics.DrawPath(outlinePenWhole, path);
            }
            // The fill comes last so it covers the inner half of both strokes; filling earlier
            // would let the outlines paint over the glyphs. A brush passed to the constructor
            // belongs to the caller and is not disposed here.
            if (_isDrawColorText)
            {
                using (SolidBrush textBrushWhole = new SolidBrush(_textColor))
                {
                   graphics.FillPath(textBrushWhole, path);
                }
            }
            else
                graphics.FillPath(_textBrush, path);
        }
        #endregion Private Methods
    }

}
