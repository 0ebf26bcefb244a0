/*
 * Paint data for the square where two scroll bars meet. The sizer rectangle is both the base clip
 * rectangle and the value SizerRectangle returns.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Zalteno.Controls
{
    /// <summary>
    /// 绘制滚动条右下角方块的事件数据。
    /// </summary>
    public class ScrollBarRenderSizerEventArgs : PaintEventArgs
    {
        #region 构造函数

        public ScrollBarRenderSizerEventArgs(Graphics graphics, Rectangle sizerRect, bool enabled)
            : base(graphics, sizerRect)
        {
            _sizerRect = sizerRect;
        }

        #endregion


        #region 公共属性

        /// <summary>
        /// Always equal to ClipRectangle.
        /// </summary>
        public Rectangle SizerRectangle
        {
            get
            {
                return _sizerRect;
            }
        }

        #endregion


        Rectangle _sizerRect;
    }
}
