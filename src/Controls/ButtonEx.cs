namespace Zalteno.Controls
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    /// 由绘图器绘制的按钮, 可带圆角与分割按钮.
    /// </summary>
    public class ButtonEx : Button
    {
        #region 构造函数

        public ButtonEx()
        {
            // UserPaint with AllPaintingInWmPaint hands all drawing to OnPaint.
            // SupportsTransparentBackColor must be on before BackColor is set to Transparent,
            // which WinForms otherwise rejects.
            SetStyle(ControlStyles.UserPaint | ControlStyles.ResizeRedraw | ControlStyles.SupportsTransparentBackColor | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
            UpdateStyles();
            base.BackColor = Color.Transparent;
            // This is a static event, and Dispose removes the handler so the event does not keep
            // the control alive.
            RendererManager.RendererChanged += new EventHandler(RendererChanged);
        }

        #endregion


        #region 公共属性

        /// <summary>
        /// 获取或设置圆角的大小.
        /// </summary>
        [DefaultValue(8)]
        public int Radius
        {
            get { return _radius; }
            set
            {
                if (_radius != value)
                {
                    _radius = value;
                    Invalidate();
                }
            }
        }

        /// <summary>
        /// 获取或设置圆角样式.
        /// </summary>
        [DefaultValue(typeof(RoundStyle), "All")]
        public RoundStyle RoundStyle
        {
            get { return _roundStyle; }
            set
            {
                if (_roundStyle != value)
                {
                    _roundStyle = value;
                    Invalidate();
                }
            }
        }

        /// <summary>
        /// 获取或设置是否带分割按钮.
        /// </summary>
        [DefaultValue(false)]
        public bool SplitButton
        {
            get { return _splitButton; }
            set
            {
                if (_splitButton != value)
                {
                    _splitButton = value;
                    Invalidate();
                }
            }
        }

        /// <summary>
        /// 获取或设置分割按钮所在的边.
        /// </summary>
        [DefaultValue(typeof(DockStyle), "Right")]
        public DockStyle SplitStyle
        {
            get { return _splitStyle; }
            set
            {
                if (_splitStyle != value)
                {
                    _splitStyle = value;
                    Invalidate();
                }
            }
        }

        /// <summary>
        /// 获取或设置分割按钮上箭头的方向.
        /// </summary>
        [DefaultValue(typeof(ArrowDirection), "Down")]
        public ArrowDirection SplitArrowDirection
        {
            get { return _splitArrowDirection; }
            set
            {
                if (_splitArrowDirection != value)
                {
                    _splitArrowDirection = value;
                    Invalidate();
                }
            }
        }

        /// <summary>
        /// 获取或设置是否绘制焦点框.
        /// </summary>
        [DefaultValue(true)]
        public bool DrawFocus
        {
            get { return _drawFocus; }
            set
            {
                if (_drawFocus != value)
                {
                    _drawFocus = value;
                    Invalidate();
                }
            }
        }

        #endregion


        #region 保护属性

        protected RendererBase Renderer
        {
            // Read on every paint, so a renderer swap shows at the next repaint.
            get { return RendererManager.Renderer; }
        }

        #endregion


        #region 私有属性

        /// <summary>
        /// 分割按钮的区域, 在 SplitStyle 那一边的一条.
        /// </summary>
        private Rectangle SplitButtonRect
        {
            get
            {
                // With no split part the area is empty, and ButtonRect then covers the whole
                // client area.
                if (!_splitButton)
                {
                    return Rectangle.Empty;
                }
                Rectangle rect = ClientRectangle;
                switch (_splitStyle)
                {
                    case DockStyle.Left:
                        rect.Width = SplitButtonWidth;
                        break;
                    case DockStyle.Top:
                        rect.Height = SplitButtonWidth;
                        break;
                    case DockStyle.Bottom:
                        rect.Y = rect.Bottom - SplitButtonWidth;
                        rect.Height = SplitButtonWidth;
                        break;
                    // Right and any other DockStyle value put the strip on the right. For a 100×30
                    // client area that is X = 82 with width 18.
                    default:
                        rect.X = rect.Right - SplitButtonWidth;
                        rect.Width = SplitButtonWidth;
                        break;
                }
                return rect;
            }
        }

        /// <summary>
        /// 按钮部分的区域.
        /// </summary>
        private Rectangle ButtonRect
        {
            get
            {
                Rectangle rect = ClientRectangle;
                Rectangle split = SplitButtonRect;
                // A full-height strip sits left or right and takes width; otherwise it is a top or
                // bottom strip and takes height. An empty split rectangle reaches the second
                // branch and subtracts nothing.
                if (split.Height == rect.Height)
                {
                    rect.Width -= split.Width;
                    // When the strip is on the leading edge, the button starts after it. A 100×30
                    // area with a left strip gives X = 18 and width 82.
                    if (split.X == rect.X)
                    {
                        rect.X = split.Right;
                    }
                }
                else
                {
                    rect.Height -= split.Height;
                    if (split.Y == rect.Y)
                    {
                        rect.Y = split.Bottom;
                    }
                }
                return rect;
            }
        }

        #endregion


        #region 私有函数

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            // Passing whether the left button is held keeps the pressed look while dragging over
            // either part.
            SetStates(e.Location, e.Button == MouseButtons.Left);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            if (e.Button == MouseButtons.Left)
            {
                SetStates(e.Location, true);
            }
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            // Releasing the button returns the part under the pointer to Hover.
            SetStates(e.Location, false);
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            // (-1, -1) lies outside the client area, so both parts go back to Normal.
            SetStates(new Point(-1, -1), false);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            // Only the background comes from the base class, so Button's own drawing is skipped.
            // The renderer draws both parts with their states.
            base.OnPaintBackground(e);
            Graphics g = e.Graphics;
            Rectangle buttonRect = ButtonRect;
            using (ButtonExBackgroundRenderEventArgs ee = new ButtonExBackgroundRenderEventArgs(
                this, g, ClientRectangle, buttonRect, SplitButtonRect, _buttonState, _splitButtonState))
            {
                Renderer.DrawButtonExBackground(ee);
            }

            Rectangle contentRect = buttonRect;
            // Image and text are laid out inside the button part, inset 4 pixels per side, so an
            // 82×30 part gives 74×22. Both share this rectangle and may overlap.
            contentRect.Inflate(-4, -4);
            if (Image != null)
            {
                Rectangle imageRect = AlignRect(contentRect, Image.Size, ImageAlign);
                if (Enabled)
                {
                    g.DrawImage(Image, imageRect);
                }
                else
                {
                    ControlPaint.DrawImageDisabled(g, Image, imageRect.X, imageRect.Y, Color.Transparent);
                }
            }
            if (!string.IsNullOrEmpty(Text))
            {
                TextRenderer.DrawText(g, Text, Font, contentRect,
                    Enabled ? ForeColor : SystemColors.GrayText,
                    TextFormatHelper.GetTextFormat(TextAlign, RightToLeft == RightToLeft.Yes));
            }
        }

        protected override void Dispose(Boolean disposing)
        {
            if (disposing)
            {
                // A new delegate for the same method and target matches the one that was added, so
                // this removes it.
                RendererManager.RendererChanged -= new EventHandler(RendererChanged);
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// 按鼠标位置设置按钮与分割按钮的状态.
        /// </summary>
        private void SetStates(Point point, bool pressed)
        {
            ControlState state = pressed ? ControlState.Pressed : ControlState.Hover;
            ControlState buttonState = ControlState.Normal;
            ControlState splitButtonState = ControlState.Normal;
            // The split strip is tested first because it lies inside the client area. The two
            // parts are never in Hover or Pressed at the same time.
            if (SplitButtonRect.Contains(point))
            {
                splitButtonState = state;
            }
            else if (ClientRectangle.Contains(point))
            {
                buttonState = state;
            }
            // Repaints only when a state changes, not on every mouse move.
            if (buttonState != _buttonState || splitButtonState != _splitButtonState)
            {
                _buttonState = buttonState;
                _splitButtonState = splitButtonState;
                Invalidate();
            }
        }

        /// <summary>
        /// 按对齐方式把指定大小放在区域内.
        /// </summary>
        private static Rectangle AlignRect(Rectangle bounds, Size size, ContentAlignment align)
        {
            Rectangle rect = new Rectangle(bounds.Location, size);
            if ((align & (ContentAlignment.TopCenter | ContentAlignment.MiddleCenter | ContentAlignment.BottomCenter)) != 0)
            {
                // Integer division drops the remainder, so an image 16 wide in bounds 74 wide is
                // shifted by 29. An image wider than the bounds gets a negative shift and
                // overhangs both sides.
                rect.X += (bounds.Width - size.Width) / 2;
            }
            else if ((align & (ContentAlignment.TopRight | ContentAlignment.MiddleRight | ContentAlignment.BottomRight)) != 0)
            {
                rect.X = bounds.Right - size.Width;
            }
            if ((align & (ContentAlignment.MiddleLeft | ContentAlignment.MiddleCenter | ContentAlignment.MiddleRight)) != 0)
            {
                rect.Y += (bounds.Height - size.Height) / 2;
            }
            else if ((align & (ContentAlignment.BottomLeft | ContentAlignment.BottomCenter | ContentAlignment.BottomRight)) != 0)
            {
                rect.Y = bounds.Bottom - size.Height;
            }
            return rect;
        }

        private void RendererChanged(object sender, EventArgs e)
        {
            // Passing false repaints this control only, not its children.
            Invalidate(false);
        }

        #endregion


        /// <summary>
        /// This is the width of a left or right strip and the height of a top or bottom one.
        /// </summary>
        private const int SplitButtonWidth = 18;
        private int _radius = 8;
        private RoundStyle _roundStyle = RoundStyle.All;
        private bool _splitButton;
        private DockStyle _splitStyle = DockStyle.Right;
        private ArrowDirection _splitArrowDirection = ArrowDirection.Down;
        private bool _drawFocus = true;
        private ControlState _buttonState;
        private ControlState _splitButtonState;
    }
}
