/*
 * A rounded, topmost popup that fits itself into the screen's working area and hides itself when
 * the user clicks elsewhere or the owner form deactivates. While visible it installs the inherited
 * message filter, whose mouse-down callback hides the popup for clicks outside both its own bounds
 * and an excluded screen rectangle, such as the area of the opening control. The border is drawn
 * with the current color renderer, and the window region is rebuilt with 6-pixel rounded corners
 * on creation and on each resize.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using Zalteno.Controls.Win32;
using Zalteno.Controls.Win32.Const;
using Zalteno.Controls.Drawing;

namespace Zalteno.Controls
{
  internal class PopupHost : NoActiveForm
  {
    Form _ownerForm;
    Rectangle _excludeBounds;
    
    public PopupHost() 
    {
      this.Init();
    }

    /// <summary>
    /// Position is in screen coordinates and is only pulled back from the right and bottom edges; a
    /// 200-pixel-wide popup at X 1800 on a working area ending at 1920 moves to X 1720. This
    /// overload leaves _ownerForm unchanged.
    /// </summary>
    public void Show(Point position, Rectangle bounds)
    {
      _excludeBounds = bounds;
      Rectangle workingArea = Screen.GetWorkingArea(position);
      if (position.X + this.Width > workingArea.Right)
      {
        position.X = workingArea.Right - this.Width;
      }
      if (position.Y + this.Height > workingArea.Bottom)
      {
        position.Y = workingArea.Bottom - this.Height;
      }
      this.Location = position;
      this.Show();
    }

    /// <summary>
    /// Opens one pixel below the rectangle, aligned to its left edge, and flips above it on
    /// overflow: with Top 500, Bottom 520, height 124 and working-area bottom 600, 521+124 exceeds
    /// 600, so Y becomes 500-124-1 = 375. Nothing is shown if the control has no form.
    /// </summary>
    public void Show(Control control, Rectangle bounds)
    {
      this._ownerForm = control.FindForm();
      if (_ownerForm == null)
        return;

      _excludeBounds = control.RectangleToScreen(bounds);

      Rectangle workingArea = Screen.GetWorkingArea(_ownerForm);
      Point position = new Point(_excludeBounds.Left, _excludeBounds.Bottom + 1);
      if (position.X + this.Width > workingArea.Right)
      {
        position.X = workingArea.Right - this.Width;
      }
      if (position.Y + this.Height > workingArea.Bottom)
      {
        position.Y = _excludeBounds.Top - this.Height - 1;
      }
      this.Location = position;
      this.Show();
    }

    protected override void OnVisibleChanged(EventArgs e)
    {
      if(!this.DesignMode)
      {
        if(this.Visible)
        {
          // The filter and the owner's Deactivate handler exist only while the popup is visible,
          // so a hidden popup ignores outside clicks and owner deactivation.
          Application.AddMessageFilter(base.MessageFilter);
          this.RegisterOwnerEvents();
          this.ShowInTaskbar = false;
          this.TopMost = true;
        }
        else
        {
          Application.RemoveMessageFilter(base.MessageFilter);
          this.UnregisterOwnerEvents();
        }
      }
      base.OnVisibleChanged(e);
    }
    
    protected override void OnFilterMessageMouseDown()
    {
      // MousePosition, Bounds and the excluded rectangle are all in screen coordinates here.
      if (!this.Bounds.Contains(Control.MousePosition) && 
        !_excludeBounds.Contains(Control.MousePosition))
      {
        this.Hide();
      }
    }

    protected override void OnCreateControl()
    {
      base.OnCreateControl();
      CreateRegion();
    }

    protected override void OnResize(EventArgs e)
    {
      base.OnResize(e);
      CreateRegion();
    }

    protected override void OnPaint(PaintEventArgs e)
    {
      base.OnPaint(e);
      Graphics g = e.Graphics;
      g.SmoothingMode = SmoothingMode.AntiAlias;
      ColorRenderer cr = RendererManager.Renderer as ColorRenderer;
      using(Pen pen = new Pen(cr.ColorTable.Border))
      {
        // Uses the same 6-pixel radius as the window region, so the border follows the clipped
        // edge.
        using(GraphicsPath path = GraphicsPathHelper.CreatePath(
          ClientRectangle , 6, RoundStyle.All, true))
        {
          g.DrawPath(pen, path);
        }
      }
    }

    private void Init()
    {
      this.SetStyle(ControlStyles.UserPaint |
               ControlStyles.ResizeRedraw |
               ControlStyles.AllPaintingInWmPaint |
               ControlStyles.OptimizedDoubleBuffer, true);

      ColorRenderer cr = RendererManager.Renderer as ColorRenderer;
      this.BackColor = cr.ColorTable.BackNormal;
    }

    private void RegisterOwnerEvents()
    {
      // Hooks the form recorded by the last control-based Show.
      if (this._ownerForm != null)
        this._ownerForm.Deactivate += new System.EventHandler(this.OwnerDeactivate);
    }

    private void UnregisterOwnerEvents()
    {
      if (this._ownerForm != null)
        this._ownerForm.Deactivate -= new System.EventHandler(this.OwnerDeactivate);
    }

    private void OwnerDeactivate(object sender, EventArgs e)
    {
      this.Hide();
    }

    private void CreateRegion()
    {
      RegionHelper.CreateRegion(
        this, new Rectangle(Point.Empty, Size), 6, RoundStyle.All);
    }
  }
}
