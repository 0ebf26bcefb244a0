/*
 * A borderless, taskbar-free form placed manually that does not take activation when shown or
 * clicked. It can also act as an application message filter that calls the overridable
 * OnFilterMessageMouseDown on each mouse-button press; by default, that hides the form when the
 * press is outside its bounds.
 */
using System.Windows.Forms;

namespace Zalteno.Controls
{
    /// <summary>
    /// 显示时不激活的无边框窗体；MessageFilter 在每次按下鼠标键时调用 OnFilterMessageMouseDown。
    /// </summary>
    internal class NoActiveForm : Form, IMessageFilter
    {
        #region 常量

        private const int WS_EX_NOACTIVATE = 0x08000000;

        #endregion

        #region 构造函数

        public NoActiveForm()
        {
            FormBorderStyle = FormBorderStyle.None;
            StartPosition = FormStartPosition.Manual;
            ShowInTaskbar = false;
        }

        #endregion

        #region 保护属性

        protected override bool ShowWithoutActivation
        {
            get { return true; }
        }

        protected override CreateParams CreateParams
        {
            get
            {
                CreateParams cp = base.CreateParams;
                // WS_EX_NOACTIVATE stops clicks on the form from activating it, while
                // ShowWithoutActivation covers the moment it is shown.
                cp.ExStyle |= WS_EX_NOACTIVATE;
                return cp;
            }
        }

        /// <summary>
        /// 加到 Application 的消息过滤器，按下鼠标键时调用 OnFilterMessageMouseDown。
        /// </summary>
        protected IMessageFilter MessageFilter
        {
            // The form acts as a filter only after this value is passed to
            // Application.AddMessageFilter.
            get { return this; }
        }

        #endregion

        #region 保护函数

        /// <summary>
        /// 按下鼠标键时调用；默认在窗体外按下时隐藏窗体。
        /// </summary>
        protected virtual void OnFilterMessageMouseDown()
        {
            // For a top-level form both Bounds and MousePosition are in screen coordinates, so a
            // press anywhere outside the form hides it.
            if (!Bounds.Contains(Control.MousePosition))
            {
                Hide();
            }
        }

        #endregion

        #region 私有函数

        bool IMessageFilter.PreFilterMessage(ref Message m)
        {
            if (HookPopup.IsMouseDown(m.Msg))
            {
                OnFilterMessageMouseDown();
            }
            return false;
        }

        #endregion
    }
}
