/*
 * Paint arguments for drawing a UrlComboBox's dropdown button: the graphics and clip rectangle go
 * to PaintEventArgs, while the combo box and the button's ControlState are exposed read-only for
 * the renderer.
 */
using System.Windows.Forms;
using System.Drawing;

namespace Zalteno.Controls
{
    public class UrlComboBoxDropdownButtonRenderEventArgs : PaintEventArgs
    {
		#region 构造函数

		public UrlComboBoxDropdownButtonRenderEventArgs(UrlComboBox comboBox,
			Graphics graphics, Rectangle clipRect, ControlState dropdownButtonState)
			: base(graphics, clipRect)
		{
			_comboBox = comboBox;
			_dropdownButtonState = dropdownButtonState;
		}

		#endregion


		#region 公共属性

		public UrlComboBox ComboBox
		{
			get
			{
				return _comboBox;
			}
		}


		public ControlState DropdownButtonState
		{
			get
			{
				return _dropdownButtonState;
			}
		}

		#endregion


		#region 私有函数

		protected override void Dispose(bool disposing)
		{
			base.Dispose(disposing);
			if (disposing)
			{
				// Only the combo box reference is released, and only after the base dispose has
				// run.
				_comboBox = null;
			}
		}

		#endregion


        UrlComboBox _comboBox;
        ControlState _dropdownButtonState;
    }
}
