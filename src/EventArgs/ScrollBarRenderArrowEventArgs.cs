/*
 * Read-only paint data for one scroll bar arrow button, filled once by the constructor. The arrow
 * rectangle also becomes the base clip rectangle, so ArrowRectangle and ClipRectangle hold the
 * same value. The state, arrow direction, bar orientation and enabled flag let a renderer choose
 * colours and draw the arrow without querying the scroll bar.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Zalteno.Controls
{
    /// <summary>
    /// 绘制滚动条箭头按钮的事件数据。
    /// </summary>
    public class ScrollBarRenderArrowEventArgs : PaintEventArgs
    {
        #region 构造函数

        public ScrollBarRenderArrowEventArgs(Graphics graphics, Rectangle arrowRect,
            ControlState controlState, ArrowDirection arrowDirection, Orientation orientation, bool enabled)
            : base(graphics, arrowRect)
        {
            _arrowRect = arrowRect;
            _controlState = controlState;
            _arrowDirection = arrowDirection;
            _orientation = orientation;
            _enabled = enabled;
        }

        #endregion


        #region 公共属性

        /// <summary>
        /// Same value as ClipRectangle, because the constructor gives arrowRect to both.
        /// </summary>
        public Rectangle ArrowRectangle
        {
            get
            {
                return _arrowRect;
            }
        }

        public ControlState ControlState
        {
            get
            {
                return _controlState;
            }
        }

        public ArrowDirection ArrowDirection
        {
            get
            {
                return _arrowDirection;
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


        Rectangle _arrowRect;
        ControlState _controlState;
        ArrowDirection _arrowDirection;
        Orientation _orientation;
        bool _enabled;
    }
}
