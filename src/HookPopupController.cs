/*
 * Keeps one HookPopup wrapper for each popup control while it is shown. PopupShowing adds a new
 * wrapper, and PopupClosed finds the wrapper for that control, removes it from the list and
 * disposes it.
 */
using System.Collections;
using System.Windows.Forms;
using Zalteno.Controls.Win32;

namespace Zalteno.Controls
{
  public class HookPopupController : WinPopupController
  {
    ArrayList _popups = new ArrayList();
    
    protected ArrayList Popups
    {
      get { return _popups; }
    }
   
    /// <summary>
    /// Matches by reference in list order and returns null when nothing matches; if the same popup
    /// was shown twice, only its first wrapper is found.
    /// </summary>
    protected virtual HookPopup FindPopup(IPopupControl popup)
    {
      for(int i = 0; i < _popups.Count; i++)
      {
        HookPopup hookPopup = _popups[i] as HookPopup;
        if(hookPopup.Popup == popup)
        {
          return hookPopup;
        }
      }
      return null;
    }

    public override void PopupClosed(IPopupControl popup)
    {
      HookPopup hookPopup = this.FindPopup(popup);
      if(hookPopup != null)
      {
        this.Popups.Remove(hookPopup);
        hookPopup.Dispose();
      }
    }
    
    public override void PopupShowing(IPopupControl popup)
    {
      this.Popups.Add(new HookPopup(popup));
    }
  }
}
