using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Zalteno.Controls.Drawing;

namespace Zalteno.Controls
{
    /// <summary>
    /// FormWndlessControl 非窗口控件。
    /// <para>FormWndlessControl Nonwindow control.</para>
    /// </summary>
    public class FormWndlessControl
        : IDisposable
    {
        #region Private Fields

        /// <summary>
        /// 文字提示信息。
        /// <para>Text Tip</para>
        /// </summary>
        private string _toolTipText = string.Empty;

        /// <summary>
        /// 控件是否可见。
        /// <para>Whether visible.</para>
        /// </summary>
        private bool _visible = true;

        /// <summary>
        /// 控件的位置。
        /// <para>Coordinate position.</para>
        /// </summary>
        private Point _location;

        /// <summary>
        /// 上次左键按下的位置。
        /// <para>Last left button press position.</para>
        /// </summary>
        private Point _lastMousePressPoint;

        /// <summary>
        /// 上次非客户端区左键按下的位置。
        /// <para>Non last left client area button is pressed position.</para>
        /// </summary>
        private Point _lastNcMousePressPoint;

        /// <summary>
        /// 控件的大小。
        /// <para>The size of the control.</para>
        /// </summary>
        private Size _clientSize;

        /// <summary>
        /// 非窗口控件的父控件。
        /// <para>Nonwindow Parent.</para>
        /// </summary>
        protected Control _parent;

        /// <summary>
        /// 控件名称。
        /// <para>Control name.</para>
        /// </summary>
        private string _name;

        /// <summary>
        /// 控件句柄。
        /// <para>Control handle.</para>
        /// </summary>
        private int _handle;

        /// <summary>
        /// 用户相关自定义对象。
        /// <para>User-related custom object.</para>
        /// </summary>
        private object _tag;

        /// <summary>
        /// 快捷菜单。
        /// <para>Shortcut menu.</para>
        /// </summary>
        protected ContextMenuStrip _menustrip;

        /// <summary>
        /// 控件边框。
        /// <para>Control border.</para>
        /// </summary>
        private Padding _padding = Padding.Empty;

        /// <summary>
        /// 主机测试代码。
        /// <para>Host Testing code.</para>
        /// </summary>
        private int _hitTestCode = WHITTESTCODE.HTCLIENT;

        /// <summary>
        /// 指示当前控件是否属于非客户区。
        /// <para>Indicates whether the current control non client area.</para>
        /// </summary>
        private bool _nonClientArea;

        /// <summary>
        /// 对象是否已释放完毕的指示符。
        /// <para>Object has been released indicator.</para>
        /// </summary>
        private bool _disposed;
        #endregion Private Fields

        #region Public Events

        /// <summary>
        /// 非窗口控件的单击事件。
        /// <para>Non-window control click event.</para>
        /// </summary>
        public event EventHandler Click;

        /// <summary>
        /// 非窗口控件的双击击事件。
        /// <para>Non-window control DblClick events.</para>
        /// </summary>
        public event EventHandler DoubleClick;

        #endregion Public Events

        #region Public Properties

        /// <summary>
        /// 控件名称。
        /// <para>Control name.</para>
        /// </summary>
        [TypeConverter(typeof(StringConverter)),
        Localizable(true),
        Category("Design"),
        Browsable(true)]
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        /// <summary>
        /// 非窗口控件的父控件。
        /// <para>Nonwindow Parent control.</para>
        /// </summary>
        public Control Parent
        {
            get { return _parent; }
            set { _parent = value; }
        }

        /// <summary>
        /// 控件的位置。
        /// <para>Coordinate position of control.</para>
        /// </summary>
        public Point Location
        {
            get { return _location; }
            set { _location = value; }
        }

        /// <summary>
        /// 非窗口控件的大小。
        /// <para>Size of non-window control.</para>
        /// </summary>
        public Size ClientSize
        {
            get { return _clientSize; }
            set { _clientSize = value; }
        }

        /// <summary>
        /// 控件的大小和位置。
        /// <para>The size and position of the control.</para>
        /// </summary>
        public Rectangle Rectangle
        {
            // The 10x10 fallback applies when either side is zero. For example, location (5,5)
            // with size (0,20) gives (5,5,10,10). Right, Bottom, Width and Height do not use this
            // fallback.
            get
            {
                //在设置时 大小可能未定义  默认返回10x10 进行一些绘图动作
                return this._clientSize.Width != 0 && this._clientSize.Height != 0
                    ? new Rectangle(this._location, this._clientSize)
                    : new Rectangle(this._location, new Size(10, 10));
            }
        }

        /// <summary>
        /// 上坐标。
        /// <para>Y coordinate.</para>
        /// </summary>
        public int Top
        {
            get { return _location.Y; }
        }

        /// <summary>
        /// 左坐标。
        /// <para>X coordinate.</para>
        /// </summary>
        public int Left
        {
            get { return _location.X; }
        }

        /// <summary>
        /// 下坐标。
        /// <para>Y bottom coordinate.</para>
        /// </summary>
        public int Bottom
        {
            // This uses the raw size, so for an unsized control Bottom equals Top while Rectangle
            // is still 10 tall.
            get { return _location.Y + this._clientSize.Height; }
        }

        /// <summary>
        /// 右坐标。
        /// <para>X bottom coordinate.</para>
        /// </summary>
        public int Right
        {
            get { return _location.X + this._clientSize.Width; }
        }

        public static int WNDLESSCONTROL_INVALIDATE = 291;

        /// <summary>
        /// 把非窗口控件与窗口控件绑定。
        /// <para>Nonwindow control and bundled Windowed control.</para>
        /// </summary>
        public int Handle
        {
            get { return _handle; }
            // Only this assembly can assign the handle.
            internal set { _handle = value; }
        }

        /// <summary>
        /// 宽度。
        /// <para>Width of control.</para>
        /// </summary>
        public int Width
        {
            get { return this._clientSize.Width; }
        }

        /// <summary>
        /// 高度。
        /// <para>Height of control.</para>
        /// </summary>
        public int Height
        {
            get { return this._clientSize.Height; }
        }

        /// <summary>
        /// 提示文本属性。
        /// <para>Text property tips.</para>
        /// </summary>
        [Category("Behavior"),
        Localizable(true),
        Browsable(true),
        TypeConverter(typeof(StringConverter)),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Visible),
        Description("ToolTip of the control.")]
        public string ToolTipText
        {
            get { return _toolTipText; }
            set { _toolTipText = value; }
        }

        /// <summary>
        /// 控件是否可见。
        /// <para>Whether the control is visible.</para>
        /// </summary>
        [Browsable(true),
        DefaultValue(true),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Visible),
        Category("Appearance"),
        Description("Control.Visible")]
        public bool Visible
        {
            get { return _visible; }
            set
            {
                // A repaint is requested only when the value actually changes. Setting the same
                // value again does nothing.
                bool wasVisible = this._visible;
                _visible = value;
                if (wasVisible != value)
                {
                    Invalidate();
                }
            }
        }

        /// <summary>
        /// 获取或设置主机测试代码。
        /// <para>Gets or sets the code generated hosting test.</para>
        /// </summary>
        public int HitTestCode
        {
            get { return this._hitTestCode; }
            set { _hitTestCode = value; }
        }

        /// <summary>
        /// 指示当前控件是否属于非客户区。
        /// <para>Indicates whether the current control non client area.</para>
        /// </summary>
        public bool NonClientArea
        {
            get { return this._nonClientArea; }
            set { _nonClientArea = value; }
        }

        /// <summary>
        /// 快捷菜单。
        /// <para>ContextMenu.</para>
        /// </summary>
        public ContextMenuStrip MenuStrip
        {
            get { return this._menustrip; }
            set { _menustrip = value; }
        }

        /// <summary>
        /// 控件边框。
        /// <para>Padding of control.</para>
        /// </summary>
        public Padding Padding
        {
            get { return this._padding; }
            set { _padding = value; }
        }

        /// <summary>
        /// 用户相关自定义对象。
        /// <para>User-related custom object.</para>
        /// </summary>
        [DefaultValue(null),
        TypeConverter(typeof(StringConverter)),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Visible),
        Category("Data"), Bindable(true),
        Description("TabControl Tag.")]
        public object Tag
        {
            get { return _tag; }
            set { _tag = value; }
        }

        /// <summary>
        /// 上次左键按下的位置。
        /// <para>Last left button press position.</para>
        /// </summary>
        protected Point LastMousePressPoint
        {
            get { return _lastMousePressPoint; }
        }
        /// <summary>
        /// 上次非客户端区左键按下的位置。
        /// <para>Non last left client area button is pressed position.</para>
        /// </summary>
        protected Point LastNcMousePressPoint
        {
            get { return _lastNcMousePressPoint; }
        }

        #endregion Public Properties

        #region Public Methods

        /// <summary>
        /// 是否能加入绑定Click事件。
        /// <para>Whether you can add the event binding click.</para>
        /// </summary>
        /// <returns></returns>
        public bool CanAttachClick()
        {
            // This is true only while no handler is attached, so callers can use it to keep at
            // most one Click handler.
            return Click == null;
        }

        /// <summary>
        /// 重绘控件。
        /// <para>Redraw control.</para>
        /// </summary>
        public void Invalidate()
        {
            // Invalidation needs a parent that is not disposed and has a window handle. Otherwise
            // the call does nothing.
            if (this._parent != null && !this._parent.IsDisposed && this._parent.IsHandleCreated)
            {
                Rectangle rectangle = new Rectangle(this._location, this._clientSize);
                if (rectangle.Width == 0 || rectangle.Height == 0)
                {
                    // Each side grows by 10 so a zero side becomes non-empty. For example, size
                    // (0,20) invalidates 10x30, which differs from the fixed 10x10 used by
                    // Rectangle.
                    rectangle.Width += 10;
                    rectangle.Height += 10;
                    this._parent.Invalidate(rectangle);
                }
                else
                    this._parent.Invalidate(rectangle);
            }
        }

        /// <summary>
        /// 处理非窗口控件的单击事件。
        /// <para>Processing events clicking non-window control.</para>
        /// </summary>
        /// <param name="e">System.EventArgs</param>
        /// <returns>System.Boolean</returns>
        public virtual bool MouseClick(EventArgs e)
        {
            // The base class handles nothing and returns false. Overrides return true when they
            // consume the event.
            return false;
        }

        /// <summary>
        /// 处理非窗口控件的双击事件。
        /// <para>Non-window control the double-click event handling.</para>
        /// </summary>
        /// <param name="e">System.EventArgs</param>
        public virtual void MouseDblClick(EventArgs e)
        {
        }

        /// <summary>
        /// 处理非窗口控件的鼠标按下的事件。
        /// <para>Non-window control Processing the mouse button events.</para>
        /// </summary>
        /// <param name="e">System.Windows.Forms.MouseEventArgs</param>
        /// <returns></returns>
        public virtual bool OnMouseDown(MouseEventArgs e)
        {
            // The press point is recorded on every button and position. Derived move and up
            // handlers compare against it to tell whether the press began inside them.
            _lastMousePressPoint = e.Location;
            return false;
        }

        /// <summary>
        /// 处理非窗口控件的鼠标离开的事件。
        /// <para>Non-window control Processing the mouse away.</para>
        /// </summary>
        /// <param name="e">System.EventArgs</param>
        public virtual void OnMouseLeave(EventArgs e)
        {
        }

        /// <summary>
        /// 处理非窗口控件的鼠标移动的事件。
        /// <para>Non-window control Processing the mouse movement.</para>
        /// </summary>
        /// <param name="e">System.Windows.Forms.MouseEventArgs</param>
        /// <returns>System.Boolean</returns>
        public virtual bool OnMouseMove(MouseEventArgs e)
        {
            return false;
        }

        /// <summary>
        /// 处理非窗口控件的鼠标弹起的事件。
        /// <para>Non-window control Processing the mouse pops up.</para>
        /// </summary>
        /// <param name="e">System.Windows.Forms.MouseEventArgs</param>
        /// <returns>System.Boolean</returns>
        public virtual bool OnMouseUp(MouseEventArgs e)
        {
            return false;
        }

        /// <summary>
        /// 处理非窗口非客户端区控件的单击事件。
        /// <para>Non-Client area of ​​non-window control clicking events.</para>
        /// </summary>
        /// <param name="e">System.EventArgs</param>
        /// <returns>System.Boolean</returns>
        public virtual bool NcMouseClick(System.EventArgs e)
        {
            return false;
        }

        /// <summary>
        /// 处理非窗口非客户端区控件的双击击事件。
        /// <para>Non-Client area of ​​non-window control the double-click event handling.</para>
        /// </summary>
        /// <param name="g">System.Drawing.Graphics</param>
        /// <param name="pt">System.Drawing.Point</param>
        /// <returns>System.Boolean</returns>
        public virtual bool NcMouseDblClick(Graphics g, Point pt)
        {
            return false;
        }

        /// <summary>
        /// 处理非窗口非客户端区控件的按下事件。
        /// <para>Non-Client area of ​​non-window control Processing the button.</para>
        /// </summary>
        /// <param name="g">System.Drawing.Graphics</param>
        /// <param name="pt">System.Drawing.Point</param>
        /// <param name="button">System.Windows.Forms.MouseButtons</param>
        public virtual bool OnNcMouseDown(Graphics g, Point pt, MouseButtons button)
        {
            // The non-client press point is stored for derived classes. The Graphics argument is
            // not used here.
            _lastNcMousePressPoint = pt;
            return false;
        }

        /// <summary>
        /// 处理非窗口非客户端区控件的鼠标离开的事件。
        /// <para>Non-Client area of ​​non-window control mouse events away handler.</para>
        /// </summary>
        /// <param name="e">System.EventArgs</param>
        public virtual void OnNcMouseLeave(System.EventArgs e)
        {
        }

        /// <summary>
        /// 处理非窗口非客户端区控件的鼠标移动事件。
        /// <para>Non-Client area of non-window control mouse move event handler.</para>
        /// </summary>
        /// <param name="g">System.Drawing.Graphics</param>
        /// <param name="pt">System.Drawing.Point</param>
        public virtual bool OnNcMouseMove(Graphics g, Point pt)
        {
            return false;
        }

        /// <summary>
        /// 处理非窗口非客户端区控件的鼠标弹起的事件。
        /// <para>Non-Client area of ​​non-window control mouse events up to deal with.</para>
        /// </summary>
        /// <param name="g">System.Drawing.Graphics</param>
        /// <param name="pt">System.Drawing.Point</param>
        /// <param name="button">System.Windows.Forms.MouseButtons</param>
        public virtual bool OnNcMouseUp(Graphics g, Point pt, MouseButtons button)
        {
            return false;
        }

        /// <summary>
        /// 处理非窗口非客户端区控件的绘制事件。
        /// <para>Non-Client area of ​​non-window control to deal with paint event.</para>
        /// </summary>
        /// <param name="g">System.Drawing.Graphics</param>
        /// <param name="clipRectangle">System.Drawing.Rectangle</param>
        public virtual void OnNcPaint(Graphics g, Rectangle clipRectangle)
        {
        }

        /// <summary>
        /// 处理非窗口控件的绘制事件。
        /// <para>Non-window control to deal with paint event.</para>
        /// </summary>
        /// <param name="g">System.Drawing.Graphics</param>
        /// <param name="clipRectangle">System.Drawing.Rectangle</param>
        public virtual void OnPaint(Graphics g, Rectangle clipRectangle)
        {
            // The check against the clip rectangle uses Rectangle, so an unsized control still
            // paints into its 10x10 fallback area.
            try
            {
                //判断控件是否可见画，可见才画
                if (Visible && clipRectangle.IntersectsWith(this.Rectangle))
                {
                    // The renderer is looked up on every paint. The event args are disposed right
                    // after drawing, which clears their control reference.
                    using (FormWndlessControlRenderEventArgs rea = new FormWndlessControlRenderEventArgs(this, g, this.Rectangle))
                        RendererManager.Renderer.DrawFormWndlessControl(rea);
                }
            }
            catch
            {
                //为什么会有异常信息？重载图片之后，老的图片对象可能仍处于使用状态，使重绘时产生异常。
            }
        }

        /// <summary>
        /// 触发Click事件。
        /// <para>Trigger Click events.</para>
        /// </summary>
        /// <param name="sender">System.Object</param>
        /// <param name="e">System.EventArgs</param>
        internal void RaiseClick(Object sender, EventArgs e)
        {
            // The sender is whatever the caller passes. FormWndlessButton passes the parent
            // control, not itself.
            if (Click != null)
            {
                Click(sender, e);
            }
        }

        /// <summary>
        /// 触发DoubleClick事件。
        /// <para>TriggerDoubleClick events.</para>
        /// </summary>
        /// <param name="sender">System.Object</param>
        /// <param name="e">System.EventArgs</param>
        internal bool RaiseDoubleClick(Object sender, EventArgs e)
        {
            // The return value tells the caller whether any handler was attached and ran.
            if (DoubleClick != null)
            {
                DoubleClick(sender, e);
                return true;
            }
            return false;
        }
        #endregion Public Methods

        #region IDisposable 成员

        /// <summary>
        /// Disposal only drops references. The parent, tag and menu strip are not disposed, so
        /// their owners keep them. The flag makes repeated calls do nothing.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!this._disposed)
            {
                if (disposing)
                {
                    _tag = null;
                    _parent = null;
                    _menustrip = null;
                }
                this._disposed = true;
            }
        }
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        #endregion IDisposable 成员
    }

    /// <summary>
    /// FormWndlessButton 非窗口按钮。
    /// <para>FormWndlessButton Non-window button.</para>
    /// </summary>
    public class FormWndlessButton : FormWndlessControl
    {
        #region Private Fields

        /// <summary>
        /// 控件当前状态。
        /// <para>The control's current state.</para>
        /// </summary>
        private ControlState _controlState;

        /// <summary>
        /// 是否需要显示文字提示。
        /// <para>Whether the need to show text.</para>
        /// </summary>
        private bool _needShowTooltip;

        #endregion Private Fields

        #region Public Properties

        /// <summary>
        /// 获取或设置控件当前状态。
        /// <para>Getting or setting the control's current state.</para>
        /// </summary>
        public ControlState ControlState
        {
            get { return this._controlState; }
            protected set
            {
                // Only a real state change triggers a repaint, so repeated mouse moves in the same
                // state cost nothing.
                if (this._controlState != value)
                {
                    _controlState = value;
                    Invalidate();
                }
            }
        }

        /// <summary>
        /// 指示是否需要显示文字提示。
        /// <para>It has shown text, whether the need to show.</para>
        /// </summary>
        public bool NeedShowToolTip
        {
            get { return _needShowTooltip; }
            protected set
            {
                _needShowTooltip = value;
            }
        }

        #endregion Public Properties

        #region Public Methods

        /// <summary>
        /// 处理FormWndlessButton非窗口控件的鼠标移动的事件。
        /// <para>FormWndlessButton Non-window control Processing the mouse movement.</para>
        /// </summary>
        /// <param name="e">System.Windows.Forms.MouseEventArgs</param>
        /// <returns>System.Boolean</returns>
        public override bool OnMouseMove(MouseEventArgs e)
        {
            // Inside and Normal: a held left button whose press began inside becomes Pressed.
            // Otherwise the state becomes Hover and the tooltip is requested. Any other state
            // inside only clears the tooltip flag. Outside resets to Normal and reports unhandled.
            Rectangle rectangle = this.Rectangle;
            if (rectangle.Contains(e.Location))
            {
                if (this._controlState == ControlState.Normal)
                {
                    if (e.Button == MouseButtons.Left)
                    {
                        // If the left button is held but the press began elsewhere, the state
                        // stays Normal, yet the move is still reported as handled.
                        if (this.Rectangle.Contains(LastMousePressPoint))
                            this.ControlState = ControlState.Pressed;
                    }
                    else//处于正常状态,鼠标移上去到Hover状态当中
                    {
                        _needShowTooltip = true;
                        this.ControlState = ControlState.Hover;
                    }
                    return true;
                }
                // The tooltip flag is set only on the move that enters from Normal, and later
                // moves inside clear it.
                _needShowTooltip = false;
                return true;
            }
            else
                if (this._controlState != ControlState.Normal)
                    this.ControlState = ControlState.Normal;
            // Even after resetting to Normal, a move outside is reported as unhandled.
            return base.OnMouseMove(e);
        }

        /// <summary>
        /// 处理FormWndlessButton非窗口控件的鼠标下按的事件。
        /// <para>FormWndlessButton Processing the mouse button of Non-window control.</para>
        /// </summary>
        /// <param name="e">System.Windows.Forms.MouseEventArgs</param>
        /// <returns>System.Boolean</returns>
        public override bool OnMouseDown(MouseEventArgs e)
        {
            // The base is called first so LastMousePressPoint is recorded for any button,
            // including presses outside the control.
            bool baseVal = base.OnMouseDown(e);
            // Only a left press inside sets Pressed. Other buttons are recorded but not handled.
            if (this.Rectangle.Contains(e.Location) && e.Button == MouseButtons.Left)
            {
                this.ControlState = ControlState.Pressed;
                return true;
            }
            return baseVal;
        }

        /// <summary>
        /// 处理FormWndlessButton非窗口控件的鼠标弹起的事件。
        /// <para>FormWndlessButton Non-window control Processing the mouse pops up.</para>
        /// </summary>
        /// <param name="e">System.Windows.Forms.MouseEventArgs</param>
        /// <returns>System.Boolean</returns>
        public override bool OnMouseUp(MouseEventArgs e)
        {
            Rectangle rectangle = this.Rectangle;
            if (rectangle.Contains(e.Location))
            {
                //是不是按下的按钮是这个按钮，前提是在这个按钮上按下，在这个按钮上弹起
                if (rectangle.Contains(LastMousePressPoint) && (e.Button == MouseButtons.Left ))
                    RaiseClick(this._parent, EventArgs.Empty);
                // Click is raised before the state changes, so handlers still see Pressed. Hover
                // is then set even when no click was raised.
                this.ControlState = ControlState.Hover;
                return true;
            }
            // A release outside leaves the state unchanged. A Pressed button stays Pressed until
            // the next move outside or a mouse leave.
            return base.OnMouseUp(e);
        }

        /// <summary>
        /// 处理FormWndlessButton非窗口控件的鼠标离开的事件。
        /// <para>FormWndlessButton Non-window control mouse events away handler.</para>
        /// </summary>
        /// <param name="e">System.EventArgs</param>
        public override void OnMouseLeave(EventArgs e)
        {
            // Leaving always forces Normal, even while the button is held down.
            this.ControlState = ControlState.Normal;
            base.OnMouseLeave(e);
        }
        #endregion Public Methods
    }

    /// <summary>
    /// FormWndlessLabel 非窗口标签。
    /// <para>FormWndlessLabel Non-window label.</para>
    /// </summary>
    public class FormWndlessLabel : FormWndlessButton
    {
        #region Private Fields

        /// <summary>
        /// 标签的文字。
        /// <para>Text label.</para>
        /// </summary>
        private string _text = "";

        /// <summary>
        /// 标签的字体。
        /// <para>Font label.</para>
        /// </summary>
        private Font _font = new Font("宋体", 9.0f);

        /// <summary>
        /// 标签的前景颜色。
        /// <para>Label foreground color.</para>
        /// </summary>
        private Color _foreColor = Color.Black;

        /// <summary>
        /// 标签文字的对齐方式。
        /// <para>Label text alignment.</para>
        /// </summary>
        private StringAlignment _textAlign;
        #endregion Private Fields

        #region Public Properties

        /// <summary>
        /// 标签的文字。
        /// <para>Label text.</para>
        /// </summary>
        public string Text
        {
            get
            {
                // A null value reads back as an empty string. SetClientSizeFromText reads the
                // field, not this property.
                if (this._text != null)
                {
                    return this._text;
                }
                return "";
            }
            set
            {
                // Changing Text does not resize or repaint the label. Call SetClientSizeFromText
                // and Invalidate as needed.
                this._text = value;
            }
        }

        /// <summary>
        /// 标签的字体。
        /// <para>Label font.</para>
        /// </summary>
        public Font Font
        {
            get
            {
                return this._font;
            }
            set
            {
                // The value must not be null, since it is cloned. The label owns its clone, so the
                // caller keeps and disposes its own font.
                Font font = this._font;
                this._font = (Font)value.Clone();
                // The old font is disposed after the swap, so any Font reference obtained earlier
                // becomes unusable once Font is replaced.
                font?.Dispose();
            }
        }

        /// <summary>
        /// 标签的前景颜色。
        /// <para>Label foreground color.</para>
        /// </summary>
        public Color ForeColor
        {
            get
            {
                return this._foreColor;
            }
            set
            {
                _foreColor = value;
            }
        }

        /// <summary>
        /// 标签文字的对齐方式。
        /// <para>Label text alignment.</para>
        /// </summary>
        public StringAlignment TextAlign
        {
            get { return _textAlign; }
            set { _textAlign = value; }
        }
        #endregion Public Properties

        #region Protected Methods

        /// <summary>
        /// 释放资源。
        /// <para>Releases resources.</para>
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The font is disposed before the base runs and then set to null, so a second Dispose
            // skips it and Font returns null afterwards.
            if (disposing && _font != null)
            {
                _font.Dispose();
                _font = null;
            }
            base.Dispose(disposing);
        }
        #endregion Protected Methods

        #region Public Methods
        /// <summary>
        /// The width comes from the text measured in the current font, and the height is the one
        /// supplied. For example, text measuring 48x12 with a height of 20 gives 48x20. Set Font
        /// and Text before calling.
        /// </summary>
        public void SetClientSizeFromText(int height)
        {
            Size textSize = TextRenderer.MeasureText(_text, _font);
            ClientSize = new Size(textSize.Width, height);
        }

        public void SetClientSizeFromText()
        {
            // Both width and height come from the measured text in the current font.
            ClientSize = TextRenderer.MeasureText(_text, _font);
        }
        #endregion Public Methods
    }

    /// <summary>
    /// FormWndlessLinkLabel 非窗口链接标签。
    /// <para>FormWndlessLinkLabel Non-window labels Link.</para>
    /// </summary>
    public class FormWndlessLinkLabel : FormWndlessLabel
    {
    }
}
