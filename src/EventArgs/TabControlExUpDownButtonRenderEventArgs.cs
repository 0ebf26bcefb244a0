/*
 * Paint data for the TabControlEx scroll button pair. It carries a single clip rectangle and a
 * single ControlState for the pair, plus MouseInUpButton, which is true when the pointer is over
 * the left (Up) button rather than the other one.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Zalteno.Controls
{
    /// <summary>
    /// 绘制 TabControlEx 左右滚动按钮的事件数据。
    /// </summary>
    public class TabControlExUpDownButtonRenderEventArgs : PaintEventArgs
    {
        #region 构造函数

        public TabControlExUpDownButtonRenderEventArgs(Graphics graphics, Rectangle clipRect,
            ControlState controlState, bool mouseInUpButton)
            : base(graphics, clipRect)
        {
            _controlState = controlState;
            _mouseInUpButton = mouseInUpButton;
        }

        #endregion


        #region 公共属性

        public ControlState ControlState
        {
            get
            {
                return _controlState;
            }
        }

        /// <summary>
        /// 鼠标是否在左边(Up)按钮上.
        /// </summary>
        public bool MouseInUpButton
        {
            get
            {
                return _mouseInUpButton;
            }
        }

        #endregion


        /// <summary>
        /// Both fields are set only by the constructor and never change afterwards.
        /// </summary>
        ControlState _controlState;
        bool _mouseInUpButton;
    }
}
