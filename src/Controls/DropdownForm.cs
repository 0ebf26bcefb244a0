using System;
using System.Drawing;

namespace Zalteno.Controls
{
    /// <summary>
    /// ComboBoxBase 的下拉窗体。
    /// </summary>
    internal class DropdownForm : PopupFormEx
    {
        #region 字段

        private ComboBoxBase _owner;

        #endregion

        #region 构造函数

        public DropdownForm(ComboBoxBase owner)
            : base(owner)
        {
            _owner = owner;
        }

        #endregion

        #region 公共函数

        /// <summary>
        /// 在下拉框下面显示，左边和下拉框对齐，不夺走编辑框的焦点。
        /// </summary>
        /// <param name="dropdownButtonScreenRect">下拉按钮的屏幕区域（在下拉框的右边）。</param>
        /// <param name="size">下拉窗体的大小，宽度同下拉框。</param>
        public void Show(Rectangle dropdownButtonScreenRect, Size size)
        {
            // Set on every show, because the control may have moved to another form since the last
            // show.
            Owner = _owner.FindForm();
            // The right edge lines up with the button's right edge. Since the width equals the
            // combo box width, the left edges line up too, and the popup sits just below.
            Bounds = new Rectangle(dropdownButtonScreenRect.Right - size.Width,
                dropdownButtonScreenRect.Bottom, size.Width, size.Height);
            ShowPopupForm();
            // Mono 显示窗体时总会把焦点给窗体里的控件，这里还给编辑框。
            _owner.Focus();
        }

        #endregion

        #region 覆盖函数

        protected override void OnVisibleChanged(EventArgs e)
        {
            if (Visible)
            {
                PopupService.PopupShowing(_owner);
            }
            else
            {
                PopupService.PopupClosed(_owner);
                // Every hide clears the flag, including a close started by the popup service
                // rather than by the combo box.
                _owner.IsDropdown = false;
            }
            base.OnVisibleChanged(e);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // 打开时被释放不会引发 VisibleChanged，也要移除消息钩子。
                PopupService.PopupClosed(_owner);
            }
            base.Dispose(disposing);
        }

        #endregion
    }
}
