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
   
    protected virtual HookPopup FindPopup(IPopupControl popup)
    {
      for(int i = 0; i < _popups.Count; i++)
      {
        HookPopup level = _popups[i] as HookPopup;
        if(level.Popup == popup)
        {
          return level;
        }
      }
      return null;
    }

    public override void PopupClosed(IPopupControl popup)
    {
      HookPopup level = this.FindPopup(popup);
      if(level != null)
      {
        this.Popups.Remove(level);
        level.Dispose();
      }
    }
    
    public override void PopupShowing(IPopupControl popup)
    {
      this.Popups.Add(new HookPopup(popup));
    }
  }
}
