/*
 * Read-only text drawing data: the string, colour, font and TextFormatFlags a renderer needs, with
 * clipRect as the base clip rectangle. The Font is held by reference rather than copied, so it
 * must stay undisposed while a handler uses it.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Zalteno.Controls
{
    /// <summary>
    /// 绘制文本的事件数据。
    /// </summary>
    public class TextRenderEventArgs : PaintEventArgs
    {
        #region 构造函数

        /// <summary>
        /// text and font are stored without null checks.
        /// </summary>
        public TextRenderEventArgs(Graphics graphics, string text, Color textColor,
            Font font, TextFormatFlags formatFlags, Rectangle clipRect)
            : base(graphics, clipRect)
        {
            _text = text;
            _textColor = textColor;
            _font = font;
            _formatFlags = formatFlags;
        }

        #endregion


        #region 公共属性

        public string Text
        {
            get
            {
                return _text;
            }
        }

        public Color TextColor
        {
            get
            {
                return _textColor;
            }
        }

        public Font Font
        {
            get
            {
                return _font;
            }
        }

        public TextFormatFlags FormatFlags
        {
            get
            {
                return _formatFlags;
            }
        }

        #endregion


        string _text;
        Color _textColor;
        Font _font;
        TextFormatFlags _formatFlags;
    }
}
