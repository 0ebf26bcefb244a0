/*
 * Drives a popup window: showing and hiding it with or without a parent form, keeping it topmost,
 * handling its window messages, faking form focus, and being told when a popup opens or closes.
 */
using System;
using System.Windows.Forms;

namespace Zalteno.Controls
{
    /// <summary>
    /// 弹出窗体的服务，负责弹出窗体的显示、置顶和消息处理。
    /// </summary>
    public interface IPopupServiceControl
    {
        bool IsDummy { get; }

        bool SetSimpleVisibleCore(Control control, IntPtr parentForm, bool newVisible);

        bool SetVisibleCore(Control control, bool newVisible);

        void UpdateTopMost(IntPtr handle);

        bool WndProc(ref Message m);

        void EmulateFormFocus(IntPtr formHandle);

        void PopupShowing(IPopupControl popup);

        void PopupClosed(IPopupControl popup);
    }
}
