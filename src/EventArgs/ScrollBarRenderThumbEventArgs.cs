/*
 * Read-only paint data for a scroll bar thumb, set once by the constructor. The thumb rectangle is
 * also the base clip rectangle, so drawing stays within the thumb. The control state, orientation
 * and enabled flag travel with it so a renderer can pick colours and gradient direction.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Zalteno.Controls
{
    /// <summary>
    /// 绘制滚动条滑块的事件数据。
    /// </summary>
    public class ScrollBarRenderThumbEventArgs : PaintEventArgs
    {
        #region 构造函数

        public ScrollBarRenderThumbEventArgs(Graphics graphics, Rectangle thumbRect,
            ControlState controlState, Orientation orientation, bool enabled)
            : base(graphics, thumbRect)
        {
            _thumbRect = thumbRect;
            _controlState = controlState;
            _orientation = orientation;
            _enabled = enabled;
        }

        #endregion


        #region 公共属性

        /// <summary>
        /// Equal to ClipRectangle, since the constructor passes thumbRect to both.
        /// </summary>
        public Rectangle ThumbRectangle
        {
            get
            {
                return _thumbRect;
            }
        }

        public ControlState ControlState
        {
            get
            {
                return _controlState;
            }
        }

        public Orientation Orientation
        {
            get
            {
                return _orientation;
            }
        }

        public bool Enabled
        {
            get
            {
                return _enabled;
            }
        }

        #endregion


        Rectangle _thumbRect;
        ControlState _controlState;
        Orientation _orientation;
        bool _enabled;
    }
}
