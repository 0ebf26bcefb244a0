/*
 * The members a popup's owner exposes so the popup machinery can reach its service, its form and
 * its focus, and can close it.
 */
using System.Windows.Forms;

namespace Zalteno.Controls
{
    /// <summary>
    /// 拥有弹出窗体的控件。
    /// </summary>
    public interface IPopupControl
    {
        IPopupServiceControl PopupService { get; }

        Form FindForm();

        bool Focus();

        void ClosePopup();
    }
}
