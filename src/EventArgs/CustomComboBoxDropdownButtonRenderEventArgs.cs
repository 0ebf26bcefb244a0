using System.Windows.Forms;
using System.Drawing;

namespace Zalteno.Controls
{
    /// <summary>
    /// Paint arguments for a combo box's drop-down button: the graphics and clip rectangle go to
    /// PaintEventArgs, and the button's control state is kept read-only.
    /// </summary>
    public class CustomComboBoxDropdownButtonRenderEventArgs : PaintEventArgs
    {
        #region 构造函数

        public CustomComboBoxDropdownButtonRenderEventArgs(CustomComboBox comboBox,
            Graphics graphics, Rectangle clipRect, ControlState dropdownButtonState)
            : base(graphics, clipRect)
        {
            _dropdownButtonState = dropdownButtonState;
        }

        #endregion

        #region 公共属性

        public ControlState DropdownButtonState
        {
            get { return _dropdownButtonState; }
        }

        #endregion

        ControlState _dropdownButtonState;
    }
}
