/*
 * Paint data for a SplitContainerEx collapse button: the container, the button's state and the
 * arrow direction to draw. The button rectangle has no field of its own. It goes to the base as
 * the clip rectangle, and ButtonRect reads it back, so clipping and button bounds always match.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Zalteno.Controls
{
    /// <summary>
    /// SplitContainerEx 折叠按钮的绘制事件参数.
    /// </summary>
    public class SplitContainerExButtonRenderEventArgs : PaintEventArgs
    {
        #region 构造函数

        public SplitContainerExButtonRenderEventArgs(SplitContainerEx splitContainer, Graphics graphics,
            Rectangle buttonRect, ControlState buttonState, ArrowDirection arrowDirection)
            : base(graphics, buttonRect)
        {
            // No null check: a null container is stored and returned as it is.
            _splitContainer = splitContainer;
            _buttonState = buttonState;
            _arrowDirection = arrowDirection;
        }

        #endregion


        #region 公共属性

        /// <summary>
        /// 获取按钮所在的 SplitContainerEx.
        /// </summary>
        public SplitContainerEx SplitContainer
        {
            get
            {
                return _splitContainer;
            }
        }

        /// <summary>
        /// 获取按钮的区域.
        /// </summary>
        public Rectangle ButtonRect
        {
            get
            {
                return ClipRectangle;
            }
        }

        /// <summary>
        /// 获取按钮的状态.
        /// </summary>
        public ControlState ButtonState
        {
            get
            {
                return _buttonState;
            }
        }

        /// <summary>
        /// 获取箭头的方向.
        /// </summary>
        public ArrowDirection ArrowDirection
        {
            get
            {
                return _arrowDirection;
            }
        }

        #endregion


        /// <summary>
        /// Held until the args are collected, because this class does not override Dispose to clear
        /// it.
        /// </summary>
        SplitContainerEx _splitContainer;
        ControlState _buttonState;
        ArrowDirection _arrowDirection;
    }
}
