/*
 * Implements the popup service with Win32 calls so that popups show without taking activation.
 * Showing either places the window relative to a parent form and reparents it, or makes it
 * topmost, and then shows it with SW_SHOWNA; hiding does nothing here and still returns true.
 * WndProc refuses mouse activation and reports left clicks on list boxes as handled, and
 * EmulateFormFocus repaints a form's frame as active. PopupShowing and PopupClosed are empty hooks
 * for subclasses.
 */
using System;
using System.Windows.Forms;
using Zalteno.Controls.Win32;
using Zalteno.Controls.Win32.Const;

namespace Zalteno.Controls
{
  public class WinPopupController : IPopupServiceControl
  {
    bool IPopupServiceControl.IsDummy
    {
      get { return false; }
    }

    bool IPopupServiceControl.SetSimpleVisibleCore(Control control,
      IntPtr parentForm, bool newVisible)
    {
      if(newVisible)
      {
        // The parent is passed as the insert-after handle, so the popup goes just below that form
        // in z-order, or to the top when the handle is IntPtr.Zero.
        NativeMethods.SetWindowPos(control.Handle,
          parentForm,
          0, 0, 0, 0,
          (uint)(
          SetWindowPosFlags.SWP_SHOWWINDOW | SetWindowPosFlags.SWP_NOMOVE |
          SetWindowPosFlags.SWP_NOSIZE | SetWindowPosFlags.SWP_NOACTIVATE));

        if(parentForm != IntPtr.Zero)
        {
          this.ReparentWindow(control, parentForm);
        }

        NativeMethods.ShowWindow(control.Handle, (int)ShowWindowFlags.SW_SHOWNA);
      }

      return true;
    }

    bool IPopupServiceControl.SetVisibleCore(Control control, bool newVisible)
    {
      if(newVisible)
      {
        ((IPopupServiceControl)this).UpdateTopMost(control.Handle);
        
        NativeMethods.ShowWindow(control.Handle, (int)ShowWindowFlags.SW_SHOWNA);
      }

      return true;
    }

    void IPopupServiceControl.UpdateTopMost(IntPtr handle)
    {
      NativeMethods.SetWindowPos(handle, HWND.HWND_TOPMOST,
        0, 0, 0, 0,
        (uint)(
        SetWindowPosFlags.SWP_SHOWWINDOW | SetWindowPosFlags.SWP_NOMOVE |
        SetWindowPosFlags.SWP_NOSIZE | SetWindowPosFlags.SWP_NOACTIVATE));
    }

    bool IPopupServiceControl.WndProc(ref Message m)
    {
      const int WM_LBUTTONDOWN = 0x0201;
      const int WM_MOUSEACTIVATE = 0x0021;
      Control control = Control.FromHandle(m.HWnd);

      switch(m.Msg)
      {
        case WM_MOUSEACTIVATE:
          // MA_NOACTIVATE keeps a click in the popup from activating it, so the owner form stays
          // active.
          m.Result = Result.MA_NOACTIVATE;
          return true;
        case WM_LBUTTONDOWN:
          // FromHandle gives null for a window with no managed control, which fails this test.
          if(control is ListBox)
          {
            return true;
          }

          break;
      }

      return false;
    }

    public void EmulateFormFocus(IntPtr formHandle)
    {
      // WM_NCACTIVATE with TRUE paints the title bar as active, and the frame is then invalidated
      // so it repaints.
      NativeMethods.SendMessage(
        formHandle,
        (int)WindowMessages.WM_NCACTIVATE, 
        (int)Result.TRUE,
        -1);

      NativeMethods.RedrawWindow(
        formHandle,
        IntPtr.Zero,
        IntPtr.Zero,
        (uint)(RedrawWindowFlags.Frame | RedrawWindowFlags.Invalidate));
    }

    public virtual void PopupClosed(IPopupControl popup)
    {
    }
    
    public virtual void PopupShowing(IPopupControl popup)
    {
    }
    
    public void ReparentWindow(Control control, IntPtr parentForm)
    {
      // The parentForm argument is replaced by the desktop window, so the owner set through
      // GWL_HWNDPARENT is the desktop; nothing changes before the handle exists.
      if(control.IsHandleCreated)
      {
        //
        // 如果此时指定为 IO 窗体，会造成 IO 窗体闪烁。
        //
        parentForm = NativeMethods.GetDesktopWindow();
        NativeMethods.SetWindowLong(control.Handle,
          (int)SetWindowLong.GWL_HWNDPARENT, parentForm.ToInt32());
      }
    }
  }
}
