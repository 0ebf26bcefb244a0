/*
 * Turns a borderless WinForms window into a custom-drawn skinned window. The native frame is
 * removed, and the caption, border, icon and caption buttons are drawn by a shared renderer and
 * modelled as windowless controls held by a control manager. Window messages are intercepted so
 * the non-client area is neither reserved nor painted natively; hit tests are answered from the
 * drawn border and the windowless controls, and maximize bounds come from the working area.
 * Setters that change layout rebuild the windowless controls and repaint, and setters that change
 * rounding ask the renderer for a new window region.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.ComponentModel;
using Zalteno.Controls.Win32;
using Zalteno.Controls.Win32.Struct;

namespace Zalteno.Controls
{
    /// <summary>
    /// Subclasses can change the caption by overriding the virtual Create* methods. Those methods
    /// run again on every resize and on every layout-affecting property change, so each one must
    /// reposition its control as well as create it.
    /// </summary>
    public class SkinForm : Form
    {
        #region Win32 Constants

        /// <summary>
        /// Window message codes intercepted in WndProc; these are the standard Win32 values.
        /// </summary>
        private const int WM_GETMINMAXINFO = 0x24;
        private const int WM_WINDOWPOSCHANGED = 0x47;
        private const int WM_NCCALCSIZE = 0x83;
        private const int WM_NCHITTEST = 0x84;
        private const int WM_NCPAINT = 0x85;
        private const int WM_NCACTIVATE = 0x86;
        private const int WM_NCLBUTTONUP = 0xA2;
        private const int WM_NCRBUTTONUP = 0xA5;
        private const int WM_COMMAND = 0x111;
        private const int WM_SYSCOMMAND = 0x112;

        /// <summary>
        /// Hit-test codes returned for WM_NCHITTEST, so Windows treats a point as client area,
        /// caption, system menu or a resize edge or corner.
        /// </summary>
        private const int HTCLIENT = 1;
        private const int HTCAPTION = 2;
        private const int HTSYSMENU = 3;
        private const int HTLEFT = 10;
        private const int HTRIGHT = 11;
        private const int HTTOP = 12;
        private const int HTTOPLEFT = 13;
        private const int HTTOPRIGHT = 14;
        private const int HTBOTTOM = 15;
        private const int HTBOTTOMLEFT = 16;
        private const int HTBOTTOMRIGHT = 17;

        /// <summary>
        /// System command ids; WmCommand re-sends these as WM_SYSCOMMAND.
        /// </summary>
        private const int SC_SIZE = 0xF000;
        private const int SC_MOVE = 0xF010;
        private const int SC_MINIMIZE = 0xF020;
        private const int SC_MAXIMIZE = 0xF030;
        private const int SC_CLOSE = 0xF060;
        private const int SC_RESTORE = 0xF120;

        /// <summary>
        /// Both flags are zero, so TrackPopupMenuEx places the menu's top-left corner at the given
        /// point.
        /// </summary>
        private const int TPM_LEFTALIGN = 0x0;
        private const int TPM_TOPALIGN = 0x0;

        /// <summary>
        /// Window style bits added back in CreateParams, so the borderless window still has a
        /// sizing frame, a system menu and minimize/maximize capabilities.
        /// </summary>
        private const int WS_MAXIMIZEBOX = 0x10000;
        private const int WS_MINIMIZEBOX = 0x20000;
        private const int WS_THICKFRAME = 0x40000;
        private const int WS_SYSMENU = 0x80000;

        /// <summary>
        /// Extended style bits cleared while WM_WINDOWPOSCHANGED is being processed.
        /// </summary>
        private const int WS_EX_DLGMODALFRAME = 0x1;
        private const int WS_EX_WINDOWEDGE = 0x100;

        #endregion

        #region Fields

        /// <summary>
        /// Active state last reported by WM_NCACTIVATE; exposed read-only through Actived.
        /// </summary>
        private bool _actived;

        /// <summary>
        /// Owns every windowless control added by the Create* methods and receives this form's
        /// mouse input, painting and hit tests for them. Set to null by Dispose.
        /// </summary>
        private FormWndlessControlManager _wndlessControlManager;
        
        /// <summary>
        /// Windowless caption parts. Each is created once and then repositioned on every
        /// CreateWndlessControls call; they are protected so subclasses can adjust them.
        /// </summary>
        protected FormWndlessImage _wndlessIcon;

        protected FormWndlessLabel _wndlessTitle;

        protected FormWndlessBoxButton _wndlessCloseBox;

        protected FormWndlessBoxButton _wndlessMaximizeBox;

        protected FormWndlessBoxButton _wndlessMinimizeBox;

        protected FormWndlessHelpButton _wndlessHelpBox;

        /// <summary>
        /// True only while WM_WINDOWPOSCHANGED is inside base.WndProc; CreateParams reads it to
        /// drop the frame and system-menu styles for that span.
        /// </summary>
        private bool _inPosChanged;

        private RoundStyle _roundStyle = RoundStyle.All;
        
        /// <summary>
        /// Corner radius; its setter keeps it at 4 or more and rebuilds the region.
        /// </summary>
        private int _radius = 6;
        
        /// <summary>
        /// Height of the caption band at the top of the client area; its setter keeps it at least
        /// BorderWidth.
        /// </summary>
        private int _captionHeight = 24;
        
        private Font _captionFont = SystemFonts.CaptionFont;
        
        /// <summary>
        /// Border thickness in pixels, minimum 1. It offsets DisplayRectangle and the caption
        /// layout, and it sets how far the maximized window reaches past the working area.
        /// </summary>
        private int _borderWidth = 3;

        /// <summary>
        /// Caption button sizes. Their widths are subtracted from the form width, right to left, to
        /// place the buttons and to size the title.
        /// </summary>
        private Size _minimizeBoxSize = new Size(30, 22);

        private Size _maximizeBoxSize = new Size(30, 22);

        private Size _closeBoxSize = new Size(45, 22);

        private Size _helpBoxSize = new Size(30, 22);

        /// <summary>
        /// When false, WmNcHitTest skips the edge and corner resize codes, so the user cannot drag
        /// the form to a new size.
        /// </summary>
        private bool _canResize = true;

        /// <summary>
        /// Gap in pixels between the rightmost caption button and the right border.
        /// </summary>
        protected int _controlBoxOffset = 8;

        #endregion

        public SkinForm()
        {
            // SetStyles turns on user painting and double buffering before Init creates the
            // control manager, builds the windowless controls and hooks the renderer.
            SetStyles();
            Init();
        }

        #region Properties

        protected RendererBase Renderer
        {
            // Reads the shared renderer on each access instead of caching it, so a renderer change
            // is picked up by the next paint or region rebuild.
            get { return RendererManager.Renderer; }
        }

        public override string Text
        {
            get { return base.Text; }
            set
            {
                // The windowless title label is what draws the caption text, so it is kept in step
                // with Text and only that label is repainted.
                base.Text = value;
                _wndlessTitle.Text = value;
                _wndlessTitle.Invalidate();
            }
        }

        [
        DefaultValue(typeof(RoundStyle), "1")
        ]
        public RoundStyle RoundStyle
        {
            get { return _roundStyle; }
            set
            {
                // Setting the same value does nothing; a change rebuilds the window region through
                // the renderer and repaints.
                if (_roundStyle != value)
                {
                    _roundStyle = value;

                    SetRegion();

                    this.Invalidate();
                }
            }
        }

        [
        DefaultValue(6)
        ]
        public int Radius
        {
            get { return _radius; }
            set
            {
                if (_radius != value)
                {
                    // Values below 4 are stored as 4; for example, setting 2 stores 4 and then
                    // rebuilds the region.
                    _radius = (value < 4 ? 4 : value);

                    SetRegion();

                    this.Invalidate();
                }
            }
        }

        [
        DefaultValue(24)
        ]
        public int CaptionHeight
        {
            get { return _captionHeight; }
            set
            {
                if (_captionHeight != value)
                {
                    // Never below the border width; for example, a value of 1 with a border of 3
                    // stores 3. A change re-lays out the caption, because the icon size and the
                    // title height depend on it.
                    _captionHeight = (value < _borderWidth ? _borderWidth : value);

                    CreateWndlessControls();

                    this.Invalidate();
                }
            }
        }

        [
        DefaultValue(3)
        ]
        public int BorderWidth
        {
            get { return _borderWidth; }
            set
            {
                if (_borderWidth != value)
                {
                    // Values below 1 become 1. A change re-lays out the caption, because every
                    // button and the title are offset by the border.
                    _borderWidth = (value < 1 ? 1 : value);

                    CreateWndlessControls();

                    this.Invalidate();
                }
            }
        }

        [
        DefaultValue(typeof(Font), "CaptionFont")
        ]
        public Font CaptionFont
        {
            get { return _captionFont; }
            set
            {
                // Null falls back to the system caption font. The title label always receives the
                // font and is repainted, even if the font did not change.
                if (value == null)
                {
                    _captionFont = SystemFonts.CaptionFont;
                }
                else
                {
                    _captionFont = value;
                }

                _wndlessTitle.Font = _captionFont;
                _wndlessTitle.Invalidate();
            }
        }

        [
        DefaultValue(typeof(Size), "30, 22")
        ]
        public Size MinimizeBoxSize
        {
            get { return _minimizeBoxSize; }
            set
            {
                // A change in any box size re-lays out every caption control, because the buttons
                // to its left and the title width are computed from it.
                if (_minimizeBoxSize != value)
                {
                    _minimizeBoxSize = value;

                    CreateWndlessControls();

                    this.Invalidate();
                }
            }
        }
        
        [
        DefaultValue(typeof(Size), "30, 22")
        ]
        public Size MaximizeBoxSize
        {
            get { return _maximizeBoxSize; }
            set
            {
                if (_maximizeBoxSize != value)
                {
                    _maximizeBoxSize = value;

                    CreateWndlessControls();

                    this.Invalidate();
                }
            }
        }

        [
        DefaultValue(typeof(Size), "45, 22")
        ]
        public Size CloseBoxSize
        {
            get { return _closeBoxSize; }
            set
            {
                if (_closeBoxSize != value)
                {
                    _closeBoxSize = value;

                    CreateWndlessControls();

                    this.Invalidate();
                }
            }
        }

        [
        DefaultValue(typeof(Size), "30, 22")
        ]
        public Size HelpBoxSize
        {
            get { return _helpBoxSize; }
            set
            {
                if (_helpBoxSize != value)
                {
                    _helpBoxSize = value;

                    CreateWndlessControls();

                    this.Invalidate();
                }
            }
        }

        /// <summary>
        /// Declared with new rather than override, so setting Icon through a Form-typed reference
        /// skips this sync. A null icon clears the image; otherwise a fresh bitmap is made from the
        /// icon.
        /// </summary>
        public new Icon Icon
        {
            get { return base.Icon; }
            set
            {
                base.Icon = value;
                _wndlessIcon.Image = (value == null ? null : value.ToBitmap());
                _wndlessIcon.Invalidate();
            }
        }

        public new bool ShowIcon
        {
            get { return base.ShowIcon; }
            set
            {
                // A change re-lays out the caption, because the title starts either after the icon
                // or at the border.
                if (base.ShowIcon != value)
                {
                    base.ShowIcon = value;
                    CreateWndlessControls();
                    this.Invalidate();
                }
            }
        }

        public new bool ControlBox
        {
            get { return base.ControlBox; }
            set
            {
                // Each caption button's visibility is ANDed with this flag, and the title width
                // only subtracts button widths while it is on.
                if (base.ControlBox != value)
                {
                    base.ControlBox = value;

                    CreateWndlessControls();

                    this.Invalidate();
                }
            }
        }

        public new bool MaximizeBox
        {
            get { return base.MaximizeBox; }
            set
            {
                if (base.MaximizeBox != value)
                {
                    // Moves the minimize and help boxes, changes the title width and changes the
                    // BoxOrder of neighbouring buttons.
                    base.MaximizeBox = value;

                    CreateWndlessControls();

                    this.Invalidate();
                }
            }
        }

        public new bool MinimizeBox
        {
            get { return base.MinimizeBox; }
            set
            {
                if (base.MinimizeBox != value)
                {
                    // Moves the help box and changes the BoxOrder chosen for the close and
                    // maximize boxes.
                    base.MinimizeBox = value;

                    CreateWndlessControls();

                    this.Invalidate();
                }
            }
        }

        public new bool HelpButton
        {
            get
            {
                return base.HelpButton;
            }
            set
            {
                if (base.HelpButton != value)
                {
                    // Shows or hides the windowless help box; the close, maximize and minimize
                    // boxes pick their BoxOrder from it.
                    base.HelpButton = value;

                    CreateWndlessControls();

                    this.Invalidate();
                }
            }
        }

        [
        DefaultValue(true)
        ]
        public bool CanResize
        {
            get { return _canResize; }
            set
            {
                // Read only by WmNcHitTest; unlike the other setters, it triggers no layout or
                // repaint.
                _canResize = value;
            }
        }

        [
        Browsable(false)
        ]
        public bool Actived
        {
            // Updated only by WmNcActivate.
            get { return _actived; }
        }

        [
        Browsable(false),
        EditorBrowsable(EditorBrowsableState.Never),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
        ]
        public new FormBorderStyle FormBorderStyle
        {
            get { return base.FormBorderStyle; }
            set
            {
                // Any assigned value is ignored and None is enforced, because the renderer draws
                // the frame. The attributes hide the property from the designer and from
                // serialization.
                base.FormBorderStyle = FormBorderStyle.None;
            }
        }

        public override Rectangle DisplayRectangle
        {
            get
            {
                // Shrinks the layout area so docked children sit inside the drawn border and below
                // the caption. With defaults and a base rectangle of 0,0,300,200, the result is
                // X=3, Y=24, Width=294 and Height=200-27=173.
                Rectangle displayRectangle = base.DisplayRectangle;
                displayRectangle.X += BorderWidth;
                displayRectangle.Y += CaptionHeight;
                displayRectangle.Width -= BorderWidth * 2;
                displayRectangle.Height -= (CaptionHeight + BorderWidth);
                return displayRectangle;
            }
        }

        protected override CreateParams CreateParams
        {
            get
            {
                CreateParams p = base.CreateParams;
                // In design mode the base styles are returned unchanged.
                if (!this.DesignMode)
                {
                    // Adds the sizing frame, the system menu and the minimize style that a
                    // borderless form lacks; a false MaximizeBox clears WS_MAXIMIZEBOX.
                    p.Style |= WS_THICKFRAME;

                    if (this.ControlBox)
                    {
                        p.Style |= WS_SYSMENU;
                    }
                    if (this.MinimizeBox)
                    {
                        p.Style |= WS_MINIMIZEBOX;
                    }
                    if (!this.MaximizeBox)
                    {
                        p.Style &= ~WS_MAXIMIZEBOX;
                    }
                    // While WM_WINDOWPOSCHANGED is in default handling, the frame, system-menu and
                    // edge styles are removed again, so any style read during that message sees a
                    // frameless window.
                    if (this._inPosChanged)
                    {
                        p.Style &= ~(WS_THICKFRAME | WS_SYSMENU);
                        p.ExStyle &= ~(WS_EX_DLGMODALFRAME | WS_EX_WINDOWEDGE);
                    }
                }
                return p;
            }
        }

        internal FormWndlessControlManager WndlessControlManager
        {
            get { return _wndlessControlManager; }
        }

        #endregion

        #region Event Handler

        protected override void OnCreateControl()
        {
            base.OnCreateControl();
            // Builds the first window region once the control exists; later size changes rebuild
            // it in OnResize.
            SetRegion();
        }

        protected override void OnResize(EventArgs e)
        {
            // The buttons are placed from Width, so they are re-laid out and the region is
            // reshaped before base raises Resize. With ResizeRedraw set, base then repaints the
            // whole form.
            CreateWndlessControls();
            SetRegion();

            base.OnResize(e);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            // The manager handles mouse moves, presses, releases and leave events after the base
            // handlers run, which gives the windowless caption controls hover, press and Click
            // behaviour.
            WndlessControlManager.MouseMove(e);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            WndlessControlManager.MouseDown(e);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            WndlessControlManager.MouseUp(e);
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            WndlessControlManager.MouseLeave(e);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            // base.OnPaint is not called, so handlers attached to the Paint event are not raised.
            Graphics graphics = e.Graphics;

            Rectangle clippingArea = this.ClientRectangle;

            RendererBase renderer = this.Renderer;

            // Because WM_NCCALCSIZE is swallowed, the client rectangle covers the whole window.
            // The renderer draws the full skin, and the windowless controls are then painted on
            // top.
            renderer.DrawSkinForm(new SkinFormRenderEventArgs(this, graphics, clippingArea));

            WndlessControlManager.OnPaint(graphics, clippingArea);
        }

        protected override void WndProc(ref Message m)
        {
            switch (m.Msg)
            {
                // Hit tests are answered here instead of by the default frame logic.
                case WM_NCHITTEST:
                    WmNcHitTest(ref m);
                    break;
                case WM_WINDOWPOSCHANGED:
                    // The flag is set only for the span of default handling, so CreateParams
                    // strips the frame styles during it.
                    this._inPosChanged = true;
                    base.WndProc(ref m);
                    this._inPosChanged = false;
                    break;
                case WM_GETMINMAXINFO:
                    WmGetMinMaxInfo(ref m);
                    break;
                // Handled without default processing, so Windows does not draw its own active or
                // inactive frame.
                case WM_NCACTIVATE:
                    WmNcActivate(ref m);
                    break;
                // Swallowed so that no non-client area is reserved: the client area equals the
                // window, and the caption is drawn as client content.
                case WM_NCCALCSIZE:
                    break;
                case WM_NCPAINT:
                    // Mono 的窗口在 WM_NCPAINT 交给默认处理之后才会再收到 WM_PAINT。
                    if (Type.GetType("Mono.Runtime") != null)
                    {
                        base.WndProc(ref m);
                    }
                    break;
                // Mouse-up messages on the caption go to TrackPopupSysMenu, which opens the system
                // menu on a right-button release.
                case WM_NCLBUTTONUP:
                    WmNcLButtonUp(ref m);
                    break;
                case WM_NCRBUTTONUP:
                    WmNcRButtonUp(ref m);
                    break;
                // Menu choices from the popped-up system menu arrive here as WM_COMMAND.
                case WM_COMMAND:
                    WmCommand(ref m);
                    break;
                case WM_SYSCOMMAND:
                    base.WndProc(ref m);
                    break;
                default:
                    base.WndProc(ref m);
                    break;
            }
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);

            if (disposing)
            {
                // RendererChanged is a static event, so without this unsubscription the shared
                // RendererManager would keep the form reachable.
                RendererManager.RendererChanged -= new EventHandler(RendererChanged);

                if (_wndlessControlManager != null)
                {
                    _wndlessControlManager.Dispose();

                    _wndlessControlManager = null;
                }
            }
        }
        #endregion

        #region WndlessControls

        /// <summary>
        /// Create all Wndless control required.
        /// </summary>
        protected virtual void CreateWndlessControls()
        {
            // Order matters: the icon is laid out first and the title last, because the title's
            // position reads _wndlessIcon.Rectangle and its width subtracts the button sizes.
            CreateWndlessIcon();

            CreateWndlessCloseBox();
            CreateWndlessMaximizeBox();
            CreateWndlessMinimazeBox();
            CreateWndlessHelpBox();

            CreateWndlessTitle();
        }

        /// <summary>
        /// Create the <see cref="FormWndlessControl"/> of Icon.
        /// </summary>
        protected virtual void CreateWndlessIcon()
        {
            // Each Create* method creates its control and adds it to the manager only on the first
            // call; later calls only update layout, visibility and content.
            if (_wndlessIcon == null)
            {
                _wndlessIcon = new FormWndlessImage();
                _wndlessIcon.Name = "Icon";
                _wndlessIcon.NonClientArea = true;
                // HTSYSMENU lets Windows treat the icon as the system-menu area.
                _wndlessIcon.HitTestCode = HTSYSMENU;

                _wndlessControlManager.Controls.Add(_wndlessIcon);
            }

            // The icon uses the small system icon size, shrunk to fit within the caption minus the
            // border and 4 pixels. With caption 24, border 3 and a 16-pixel icon, 24-3-4=17 is at
            // least 16, so the icon stays 16; a caption of 18 gives 11.
            int iconSize = System.Windows.Forms.SystemInformation.SmallIconSize.Width;
            if (this.CaptionHeight - BorderWidth - 4 < iconSize)
            {
                iconSize = this.CaptionHeight - BorderWidth - 4;
            }

            // Centred vertically in the caption: (24-16)/2 = 4.
            _wndlessIcon.Location = new Point(3, (this.CaptionHeight - iconSize)/2);
            _wndlessIcon.ClientSize = new Size(iconSize, iconSize);
            _wndlessIcon.Visible = this.ShowIcon;
            _wndlessIcon.Image = (this.Icon == null ? null : this.Icon.ToBitmap());
        }

        /// <summary>
        /// Create the <see cref="FormWndlessControl"/> of close box.
        /// </summary>
        protected virtual void CreateWndlessCloseBox()
        {
            if (_wndlessCloseBox == null)
            {
                _wndlessCloseBox = new FormWndlessBoxButton();
                _wndlessCloseBox.Name = "CloseButton";
                _wndlessCloseBox.BoxStyle = ControlBoxStyle.Close;
                _wndlessCloseBox.ToolTipText = "关闭";
                _wndlessCloseBox.NonClientArea = true;
                // HTCLIENT keeps clicks as client mouse messages, so they reach OnMouseDown and
                // OnMouseUp and the manager can raise Click.
                _wndlessCloseBox.HitTestCode = HTCLIENT;
                _wndlessCloseBox.Click += (sender, e) =>
                    {
                        // Ignores clicks that arrive after the form is disposed or before its
                        // handle exists.
                        if (!IsDisposed && IsHandleCreated)
                        {
                            Close();
                        }
                    };
                _wndlessControlManager.Controls.Add(_wndlessCloseBox);
            }

            // The non-short-circuit & on bools gives the same result as &&. The close box is Only
            // when no other button is enabled, and Last otherwise.
            bool listed = !this.MaximizeBox & !this.MinimizeBox & !this.HelpButton;
            _wndlessCloseBox.BoxOrder = listed ? BoxOrder.Only : BoxOrder.Last;
            // Right-aligned at the top edge: with Width 400, border 3, close width 45 and offset
            // 8, X is 400-3-45-8=344.
            _wndlessCloseBox.Location = new Point(this.Width - BorderWidth - _closeBoxSize.Width - _controlBoxOffset, 0);
            _wndlessCloseBox.ClientSize = _closeBoxSize;
            _wndlessCloseBox.Visible = this.ControlBox;
        }

        /// <summary>
        /// Create the <see cref="FormWndlessControl"/> of maximize box.
        /// </summary>
        protected virtual void CreateWndlessMaximizeBox()
        {
            if (_wndlessMaximizeBox == null)
            {
                _wndlessMaximizeBox = new FormWndlessBoxButton();
                _wndlessMaximizeBox.Name = "MaximizeButton";
                _wndlessMaximizeBox.NonClientArea = true;
                _wndlessMaximizeBox.HitTestCode = HTCLIENT;
                _wndlessMaximizeBox.Click += (sender, e) =>
                    {
                        if (!IsDisposed && IsHandleCreated)
                        {
                            // Toggles only between Normal and Maximized; a click while Minimized
                            // changes nothing.
                            if (this.WindowState == FormWindowState.Normal)
                            {
                                this.WindowState = FormWindowState.Maximized;
                            }
                            else if (this.WindowState == FormWindowState.Maximized)
                            {
                                this.WindowState = FormWindowState.Normal;
                            }
                        }
                    };

                _wndlessControlManager.Controls.Add(_wndlessMaximizeBox);
            }

            // First when no minimize or help box sits to its left, Middle otherwise.
            bool listed = !this.MinimizeBox & !this.HelpButton;
            _wndlessMaximizeBox.BoxOrder = listed ? BoxOrder.First : BoxOrder.Middle;
            // Directly left of the close box: with the numbers above, 400-3-45-30-8=314.
            _wndlessMaximizeBox.Location = new Point(this.Width - BorderWidth - _closeBoxSize.Width - _maximizeBoxSize.Width - _controlBoxOffset, 0);
            _wndlessMaximizeBox.ClientSize = _maximizeBoxSize;
            _wndlessMaximizeBox.Visible = this.ControlBox && this.MaximizeBox;
            // The glyph and tooltip follow the current WindowState. A maximize or restore resizes
            // the form, and OnResize re-runs this layout so they update.
            _wndlessMaximizeBox.BoxStyle = (this.WindowState == FormWindowState.Maximized) ? ControlBoxStyle.Restore : ControlBoxStyle.Maximize;
            _wndlessMaximizeBox.ToolTipText = (this.WindowState == FormWindowState.Maximized) ? "向下还原" : "最大化";
        }

        /// <summary>
        /// Create the <see cref="FormWndlessControl"/> of minimize box.
        /// </summary>
        protected virtual void CreateWndlessMinimazeBox()
        {
            if (_wndlessMinimizeBox == null)
            {
                _wndlessMinimizeBox = new FormWndlessBoxButton();
                _wndlessMinimizeBox.Name = "MinimizeButton";
                _wndlessMinimizeBox.BoxStyle = ControlBoxStyle.Minimize;
                _wndlessMinimizeBox.ToolTipText = "最小化";
                _wndlessMinimizeBox.NonClientArea = true;
                _wndlessMinimizeBox.HitTestCode = HTCLIENT;
                _wndlessMinimizeBox.Click += (sender, e) =>
                    {
                        if (!IsDisposed && IsHandleCreated)
                        {
                            this.WindowState = FormWindowState.Minimized;
                        }
                    };

                _wndlessControlManager.Controls.Add(_wndlessMinimizeBox);
            }

            // The maximize width is skipped when that box is off, so the minimize box moves up
            // against the close box: 400-3-45-30-30-8=284 with maximize, 314 without.
            if (this.MaximizeBox)
            {
                _wndlessMinimizeBox.Location = new Point(this.Width - BorderWidth - _closeBoxSize.Width - _maximizeBoxSize.Width - _minimizeBoxSize.Width - _controlBoxOffset, 0);
            }
            else
            {
                _wndlessMinimizeBox.Location = new Point(this.Width - BorderWidth - _closeBoxSize.Width - _minimizeBoxSize.Width - _controlBoxOffset, 0);
            }

            _wndlessMinimizeBox.BoxOrder = this.HelpButton ? BoxOrder.Middle : BoxOrder.First;
            _wndlessMinimizeBox.ClientSize = _minimizeBoxSize;
            _wndlessMinimizeBox.Visible = this.ControlBox && this.MinimizeBox;
        }

        /// <summary>
        /// Create the <see cref="FormWndlessControl"/> of help box.
        /// </summary>
        protected virtual void CreateWndlessHelpBox()
        {
            if (_wndlessHelpBox == null)
            {
                _wndlessHelpBox = new FormWndlessHelpButton();
                _wndlessHelpBox.Name = "HelpButton";
                _wndlessHelpBox.BoxStyle = ControlBoxStyle.Help;
                _wndlessHelpBox.ToolTipText = "帮助";
                _wndlessHelpBox.NonClientArea = true;
                _wndlessHelpBox.HitTestCode = HTCLIENT;
                _wndlessHelpBox.Click += (sender, e) =>
                    {
                        // Raises Form's HelpButtonClicked event through OnHelpButtonClicked with a
                        // fresh CancelEventArgs.
                        OnHelpButtonClicked(new CancelEventArgs());
                    };

                _wndlessControlManager.Controls.Add(_wndlessHelpBox);
            }

            // Starts at the close box's left edge and subtracts the width of each enabled box
            // between; with all boxes on, 400-3-45-30-30-30-8=254.
            int location = this.Width - BorderWidth - _closeBoxSize.Width;

            if (this.MaximizeBox)
            {
                location -= _maximizeBoxSize.Width;
            }

            if (this.MinimizeBox)
            {
                location -= _minimizeBoxSize.Width;
            }

            location -= _helpBoxSize.Width;

            _wndlessHelpBox.Location = new Point(location - _controlBoxOffset, 0);

            _wndlessHelpBox.ClientSize = _helpBoxSize;

            _wndlessHelpBox.Visible = this.ControlBox && this.HelpButton;

            _wndlessHelpBox.BoxOrder = BoxOrder.First;
        }

        /// <summary>
        /// Create the <see cref="FormWndlessControl"/> of title bar.
        /// </summary>
        protected virtual void CreateWndlessTitle()
        {
            if (_wndlessTitle == null)
            {
                _wndlessTitle = new FormWndlessLabel();
                _wndlessTitle.Name = "Title";
                _wndlessTitle.NonClientArea = true;
                _wndlessTitle.HitTestCode = HTCAPTION;

                _wndlessControlManager.Controls.Add(_wndlessTitle);
            }

            // Starts 3 pixels after the icon when the icon is shown, otherwise right at the
            // border.
            if (this.ShowIcon)
            {
                _wndlessTitle.Location = new Point(_wndlessIcon.Rectangle.Right + 3, 0);
            }
            else
            {
                _wndlessTitle.Location = new Point(this.BorderWidth, 0);
            }

            // The title runs up to the leftmost visible button. With a 400-pixel form and the icon
            // ending at 19, X is 22, and the width is 400-22-3-8=367; subtracting 45, 30 and 30
            // for the boxes leaves 262.
            int width = this.Width - _wndlessTitle.Location.X - BorderWidth - _controlBoxOffset;

            // Button widths are subtracted only while ControlBox is on, matching the buttons'
            // visibility.
            if (this.ControlBox)
            {
                width -= _closeBoxSize.Width;

                if (this.MaximizeBox)
                {
                    width -= _maximizeBoxSize.Width;
                }

                if (this.MinimizeBox)
                {
                    width -= _minimizeBoxSize.Width;
                }

                if (this.HelpButton)
                {
                    width -= _helpBoxSize.Width;
                }
            }

            // Spans the full caption height from the top edge.
            _wndlessTitle.ClientSize = new Size(width, this.CaptionHeight);
            _wndlessTitle.Text = this.Text;
            _wndlessTitle.Font = this._captionFont;
        }

        #endregion

        #region Window Message Handler

        private void WmNcHitTest(ref Message m)
        {
            // LParam packs screen coordinates as signed 16-bit halves. Signed extraction keeps
            // negative coordinates, which occur on monitors left of or above the primary one.
            int position = (int)m.LParam.ToInt64();
            Point clientPoint = new Point(Helper.SignedLOWORD(position), Helper.SignedHIWORD(position));
            clientPoint = this.PointToClient(clientPoint);

            // Width and Height equal the client size here, because there is no non-client area.
            // Corners are checked first with a 5-pixel square, then edges with a 3-pixel band. In
            // a 400x300 form, (2,2) is the top-left corner, (200,1) the top edge and (398,150) the
            // right edge.
            if (this._canResize)
            {
                if (clientPoint.X < 5 && clientPoint.Y < 5)
                {
                    m.Result = (IntPtr)HTTOPLEFT; return;
                }
                else if (clientPoint.X > this.Width - 5 && clientPoint.Y < 5)
                {
                    m.Result = (IntPtr)HTTOPRIGHT; return;
                }
                else if (clientPoint.X < 5 && clientPoint.Y > this.Height - 5)
                {
                    m.Result = (IntPtr)HTBOTTOMLEFT; return;
                }
                else if (clientPoint.X > this.Width - 5 && clientPoint.Y > this.Height - 5)
                {
                    m.Result = (IntPtr)HTBOTTOMRIGHT; return;
                }
                else if (clientPoint.Y < 3)
                {
                    m.Result = (IntPtr)HTTOP; return;
                }
                else if (clientPoint.Y > this.Height - 3)
                {
                    m.Result = (IntPtr)HTBOTTOM; return;
                }
                else if (clientPoint.X < 3)
                {
                    m.Result = (IntPtr)HTLEFT; return;
                }
                else if (clientPoint.X > this.Width - 3)
                {
                    m.Result = (IntPtr)HTRIGHT; return;
                }
            }

            int code;
            // Otherwise the windowless control under the point supplies its HitTestCode: caption
            // for the title, system menu for the icon and client for the buttons.
            bool found = WndlessControlManager.HitTest(clientPoint, out code);

            if (found)
            {
                m.Result = (IntPtr)code;
                return;
            }

            // Anything else, including the content area, is ordinary client area.
            m.Result = (IntPtr)HTCLIENT;
        }

        private void WmGetMinMaxInfo(ref Message m)
        {
            // Reads the MINMAXINFO that Windows passes in, edits it, and writes it back in place.
            MINMAXINFO mmInfo = (MINMAXINFO)Marshal.PtrToStructure(m.LParam, typeof(MINMAXINFO));

            if (this.MaximumSize != Size.Empty)
            {
                mmInfo.maxTrackSize = this.MaximumSize;
            }
            else
            {
                // Without a MaximumSize, the maximized position is the working area's offset
                // within its monitor minus the border, and the tracking size is capped at the
                // working area plus a border on each side. With a 1920x1040 working area at the
                // monitor origin and a border of 3, this gives position -3,-3 and size 1926x1046.
                Rectangle workingArea = Screen.GetWorkingArea(this);
                Rectangle screenBounds = Screen.GetBounds(this);
                mmInfo.maxPosition = new Point(workingArea.X - screenBounds.X - this.BorderWidth, workingArea.Y - screenBounds.Y - this.BorderWidth);
                mmInfo.maxTrackSize = new Size(workingArea.Width + this.BorderWidth * 2, workingArea.Height + this.BorderWidth * 2);
            }

            if (this.MinimumSize != Size.Empty)
            {
                mmInfo.minTrackSize = this.MinimumSize;
            }
            else
            {
                // The default minimum width fits every caption box, both borders, the small icon
                // and 20 pixels; the height fits the caption, the bottom border and 2 pixels. With
                // defaults and a 16-pixel icon, this gives 45+30+30+30+6+16+20=177 by 24+3+2=29.
                Size closeBoxSize = this.CloseBoxSize;
                mmInfo.minTrackSize = new Size(
                    closeBoxSize.Width + this.MinimizeBoxSize.Width + this.MaximizeBoxSize.Width + this.HelpBoxSize.Width + this.BorderWidth * 2 + SystemInformation.SmallIconSize.Width + 20,
                    this.CaptionHeight + this.BorderWidth + 2);
            }

            // fDeleteOld is false, so nothing at LParam is freed before the struct is copied back.
            Marshal.StructureToPtr(mmInfo, m.LParam, false);
        }

        private void WmNcActivate(ref Message m)
        {
            // Only a WParam of exactly 1 counts as becoming active.
            if (m.WParam.ToInt32() == 1)
            {
                this._actived = true;
            }
            else
            {
                this._actived = false;
            }

            // Returning TRUE without default processing lets activation proceed while keeping the
            // native caption unpainted. The whole form is invalidated so the skin redraws for the
            // new state.
            m.Result = Win32.Result.TRUE;

            this.Invalidate();
        }

        private void WmNcLButtonUp(ref Message m)
        {
            TrackPopupSysMenu(ref m, true);
        }

        private void WmNcRButtonUp(ref Message m)
        {
            TrackPopupSysMenu(ref m, false);
        }

        private void WmCommand(ref Message m)
        {
            // SC_* ids from the system menu opened in TrackPopupSysMenu arrive as WM_COMMAND. They
            // are re-sent as WM_SYSCOMMAND so Windows performs the move, size, restore, minimize,
            // maximize or close.
            int command = m.WParam.ToInt32();

            switch (command)
            {
                case SC_SIZE:
                case SC_MOVE:
                case SC_RESTORE:
                case SC_MINIMIZE:
                case SC_CLOSE:
                case SC_MAXIMIZE:
                    SendSysCommand(command);
                    break;
                default:
                    base.WndProc(ref m);
                    break;
            }
        }

        /// <summary>
        /// <see cref="NativeMethods.TrackPopupMenuEx"/>
        /// </summary>
        private void TrackPopupSysMenu(ref Message m, bool leftButton)
        {
            // Only a right-button release over the caption opens the menu; here WParam holds the
            // hit-test code. Left-button releases only get default handling.
            if (!leftButton)
            {
                if (m.WParam.ToInt32() == HTCAPTION)
                {
                    IntPtr menu = NativeMethods.GetSystemMenu(m.HWnd, false);
                    if (menu != IntPtr.Zero)
                    {
                        // The menu opens at the cursor's screen coordinates taken from LParam.
                        // Without TPM_RETURNCMD, the chosen item is delivered to the window as
                        // WM_COMMAND.
                        NativeMethods.TrackPopupMenuEx(
                            menu,
                            (uint)(TPM_LEFTALIGN | TPM_TOPALIGN),
                            Helper.LOWORD(m.LParam),
                            Helper.HIWORD(m.LParam),
                            m.HWnd,
                            IntPtr.Zero);
                    }
                }
            }

            // Default handling runs afterwards in every case.
            base.WndProc(ref m);
        }

        #endregion

        #region Methods

        private void SetStyles()
        {
            // Paints entirely in WM_PAINT with double buffering, and ResizeRedraw repaints the
            // full skin on any size change. UpdateStyles applies these styles to the window.
            this.SetStyle(
                ControlStyles.UserPaint |
                ControlStyles.ResizeRedraw |
                ControlStyles.AllPaintingInWmPaint |
                ControlStyles.OptimizedDoubleBuffer,
                true);

            this.UpdateStyles();
        }

        private void SetRegion()
        {
            // The previous region is disposed before the renderer builds a new one from this
            // form's current state.
            if (this.Region != null)
            {
                this.Region.Dispose();
            }

            this.Region = Renderer.CreateSkinFormRegion(this);
        }

        private void Init()
        {
            base.FormBorderStyle = FormBorderStyle.None;

            // The manager must exist before CreateWndlessControls adds controls to it. Those
            // controls must exist before the Text, Icon or CaptionFont setters touch them.
            _wndlessControlManager = new FormWndlessControlManager(this);
            CreateWndlessControls();
            // Subscribes to a static event; Dispose removes the subscription.
            RendererManager.RendererChanged += new EventHandler(RendererChanged);
            Renderer.InitSkinForm(this);
        }

        private void RendererChanged(object sender, EventArgs e)
        {
            // Repaints without invalidating child controls and lets the new renderer initialize
            // this form. The region is not rebuilt here; that happens on creation, on resize and
            // in the RoundStyle and Radius setters.
            this.Invalidate(false);
            Renderer.InitSkinForm(this);
        }

        private void SendSysCommand(int command)
        {
            // SendMessage is synchronous, so the system command, including a modal move or size
            // loop, finishes before WmCommand returns.
            NativeMethods.SendMessage(this.Handle, WM_SYSCOMMAND, command, IntPtr.Zero);
        }

        #endregion
    }
}
