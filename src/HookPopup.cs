/*
 * Closes a popup when a mouse button goes down anywhere outside it. While an instance lives it
 * filters every message of the application's message loop, and Dispose unhooks it. A press counts
 * as inside when the target control is the popup control itself, a popup form belonging to it, or
 * any child of either.
 */
using System;
using System.Windows.Forms;

namespace Zalteno.Controls
{
    /// <summary>
    /// 弹出窗体显示期间的消息钩子：在弹出控件和它的弹出窗体外按下鼠标键时关闭弹出窗体。
    /// </summary>
    public class HookPopup : IMessageFilter, IDisposable
    {
        #region 常量

        private const int WM_NCLBUTTONDOWN = 0x00A1;
        private const int WM_NCRBUTTONDOWN = 0x00A4;
        private const int WM_NCMBUTTONDOWN = 0x00A7;
        private const int WM_LBUTTONDOWN = 0x0201;
        private const int WM_RBUTTONDOWN = 0x0204;
        private const int WM_MBUTTONDOWN = 0x0207;

        #endregion

        #region 字段

        private IPopupControl _popup;

        #endregion

        #region 构造函数

        public HookPopup(IPopupControl popup)
        {
            _popup = popup;
            // Registration happens in the constructor, so Dispose must be called to stop
            // filtering; until then the Application's filter list keeps this object alive.
            Application.AddMessageFilter(this);
        }

        #endregion

        #region 公共属性

        public IPopupControl Popup
        {
            get { return _popup; }
        }

        #endregion

        #region 公共函数

        public void Dispose()
        {
            Application.RemoveMessageFilter(this);
        }

        #endregion

        #region 内部函数

        /// <summary>
        /// 是否是按下鼠标键（客户区或非客户区）的消息。
        /// </summary>
        internal static bool IsMouseDown(int msg)
        {
            switch (msg)
            {
                case WM_LBUTTONDOWN:
                case WM_RBUTTONDOWN:
                case WM_MBUTTONDOWN:
                case WM_NCLBUTTONDOWN:
                case WM_NCRBUTTONDOWN:
                case WM_NCMBUTTONDOWN:
                    return true;
            }
            return false;
        }

        #endregion

        #region 私有函数

        bool IMessageFilter.PreFilterMessage(ref Message m)
        {
            // FromChildHandle maps the target window to its WinForms control or a parent control;
            // a window with no such control gives null, which counts as outside.
            if (IsMouseDown(m.Msg) && !IsInPopup(Control.FromChildHandle(m.HWnd)))
            {
                _popup.ClosePopup();
            }
            // Returning false lets the message still reach its window, so the outside click also
            // acts where it landed.
            return false;
        }

        /// <summary>
        /// 控件是弹出控件、它的弹出窗体或在它们里面。
        /// </summary>
        private bool IsInPopup(Control control)
        {
            // Walks up the parent chain, so a press on any child of the popup form matches through
            // that form's PopupControl.
            for (; control != null; control = control.Parent)
            {
                PopupFormBase popupForm = control as PopupFormBase;
                if (control == _popup || (popupForm != null && popupForm.PopupControl == _popup))
                {
                    return true;
                }
            }
            return false;
        }

        #endregion
    }
}
