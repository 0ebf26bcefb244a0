/*
 * Base form for popups tied to an IPopupControl: it has no border, no taskbar entry and never
 * takes activation. When the control supplies a popup service, visibility changes and window
 * messages go through that service first; without one, plain Form behaviour applies. Escape
 * handling, suppression of system close and handing focus back to the owner form are built in.
 * Subclasses can replace the service, the visibility path and the focus handling through virtual
 * members.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Zalteno.Controls.Win32;

namespace Zalteno.Controls
{
  public class PopupFormBase : Form
  {
    /// <summary>
    /// Starts from the system drop-shadow setting and is read when CreateParams is built, so
    /// changing it affects only a handle created afterwards.
    /// </summary>
    bool _canShowShadow = SystemInformation.IsDropShadowEnabled;
    bool _allowCloseByEscape = true;
    IPopupControl _popupControl;
    
    public PopupFormBase(IPopupControl popupControl)
    {
      _popupControl = popupControl;

      this.KeyPreview = true;
      this.StartPosition = FormStartPosition.Manual;
      this.ShowInTaskbar = false;
      this.FormBorderStyle = FormBorderStyle.None;
    }
    
    /// <summary>
    /// Gets or sets a value whether to show shadow.
    /// </summary>
    public bool CanShowShadow
    {
      get { return _canShowShadow; }
      set { _canShowShadow = value;}
    }
    
    /// <summary>
    /// Gets or sets a value whether to close the popup by pressing esc key.
    /// </summary>
    public bool AllowCloseByEscape
    {
      get { return _allowCloseByEscape; }
      set { _allowCloseByEscape = value; }
    }
    
    /// <summary>
    /// Gets associated popup control.
    /// </summary>
    public IPopupControl PopupControl
    {
      get { return _popupControl; }
    }
    
    //
    // 继承自Form的属性
    //
    
    /// <summary>
    /// Gets a value whether the form is shown without actived.
    /// </summary>
    protected override bool ShowWithoutActivation
    {
      get { return true; }
    }
    
    /// <summary>
    /// 创建新的Windows窗口，继承自基类Form
    /// </summary>
    protected override CreateParams CreateParams
    {
      get
      {
        CreateParams cp = base.CreateParams;
        cp.ExStyle |= 134217728; //WS_EX_NOACTIVATE
        Version osVersion = Environment.OSVersion.Version;
        // The shadow needs OS version above 5.0: 5.1 gets CS_DROPSHADOW, 5.0 does not.
        if (_canShowShadow && (osVersion.Major > 5 ||
            (osVersion.Major == 5 && osVersion.Minor > 0)))
        {
            cp.ClassStyle |= 131072; // CS_DROPSHADOW 
        }
        return cp;
      }
    }
    
    protected virtual IPopupServiceControl PopupService
    {
      get { return _popupControl.PopupService; }
    }

    protected virtual bool UseSimpleVisible
    {
      get { return true; }
    }

    #region Public Methods
    public virtual void ShowPopupForm()
    {
      this.Visible = true;
      this.Update();
    }
    
    public virtual void HidePopupForm()
    {
      // Focus returns to the popup control only when the popup holds it; the owner form is
      // activated first only when it is already the active form.
      if(this.ContainsFocus)
      {
        Form form = _popupControl.FindForm();
        if(form != null && Form.ActiveForm == form)
        {
          form.Activate();
        }
        _popupControl.Focus();
      }
      this.Visible = false;
    }

    /// <summary>
    /// Keys already handled are ignored; Escape marks the event handled and asks the popup control
    /// to close instead of hiding the form directly.
    /// </summary>
    public virtual void ProcessKeyDown(KeyEventArgs e)
    {
      if(e.Handled)
      {
        return;
      }
      if(e.KeyData == Keys.Escape && _allowCloseByEscape)
      {
        e.Handled = true;
        _popupControl.ClosePopup();
      }
    }
    #endregion

    #region 重载Protected方法
    protected override void SetVisibleCore(bool value)
    {
      // With a service, the service acts on the native window first and the base call then updates
      // the Form's own visible state.
      if(this.PopupService != null)
      {
        if(this.UseSimpleVisible)
        {
          // When the control has no form, IntPtr.Zero is passed as the parent handle.
          Form form = _popupControl.FindForm();
          PopupService.SetSimpleVisibleCore(
            this,
            form == null ? IntPtr.Zero : form.Handle, 
            value);
        }
        else
        {
          PopupService.SetVisibleCore(this, value);
        }
        base.SetVisibleCore(value);
      }
      else
      {
        base.SetVisibleCore(value);
      }
    }

    protected override void WndProc(ref Message m)
    {
      // A message the service reports as handled gets no further processing, not even from the
      // base Form.
      if(this.PopupService != null && this.PopupService.WndProc(ref m))
      {
        return;
      }
      if(m.Msg == NativeConstants.WM_SYSCOMMAND)
      {
        const int SC_MASK = 0xFFF0;
        const int SC_CLOSE = 0xF060;
        // The low four bits of a system command are masked off before comparing with close, so a
        // close from the system menu or Alt+F4 is swallowed.
        if((m.WParam.ToInt32() & SC_MASK) == SC_CLOSE)
        {
          return;
        }
      }
      base.WndProc(ref m);
    }

    protected virtual void FocusFormControl(Control control)
    {
      if(control == null)
      {
        return;
      }
      // The control is focused first, then the owner form, and its MDI parent if it has one, is
      // redrawn as active so its frame does not look deactivated while the popup is open.
      Form ownerForm = _popupControl.FindForm();
      control.Focus();
      if(ownerForm != null && ownerForm.IsHandleCreated)
      {
        this.PopupService.EmulateFormFocus(ownerForm.Handle);
        if(ownerForm.MdiParent != null && ownerForm.MdiParent.IsHandleCreated)
        {
          this.PopupService.EmulateFormFocus(ownerForm.MdiParent.Handle);
        }
      }
    }
    #endregion
    
    #region Windows Forms Designer generated code
    private void InitializeComponent()
    {
      this.SuspendLayout();
      // 
      // PopupForm
      // 
      this.ClientSize = new System.Drawing.Size(433, 285);
      this.Name = "PopupFormBase";
      this.ResumeLayout(false);
    }
    #endregion
  }
}
