/*
 * Draws a combo-box-like field that shows the current Text beside a drop-down arrow, and opens or
 * closes a FontSizePopup on a left click. Items and ListBox read through to the popup's list box,
 * so the entries live there and not in this control. When the popup reports a choice, the control
 * copies its SelectedInfo into Text and raises it again as FontSizeSelected. A private
 * ControlState drives the hover highlight of the arrow area. It stays Hover while the popup is
 * open, and returns to Normal on mouse leave or when the popup closes with the cursor outside.
 */
namespace Zalteno.Controls
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.Windows.Forms;

    using Zalteno.Controls.Controls.Design;

    [Designer(typeof(ComboBoxBaseDesigner))]
    internal class FontSizeSelectControl : Control
    {
        /// <summary>
        /// Created once in Init and reused for every drop-down. IsDropDown and ListBox both read
        /// through it, so they need Init to have run.
        /// </summary>
        private FontSizePopup _popup;

        private ControlState _controlState;

        /// <summary>
        /// Key for the handler entry in the Events list. It is one static object shared by all
        /// instances, and FontSizeSelected's add and remove both use it.
        /// </summary>
        private static readonly object EventFontSizeSelected = new object();

        public event EventHandler<SelectedEventArgs> FontSizeSelected
        { 
            add { Events.AddHandler(EventFontSizeSelected, value); }
            remove { Events.RemoveHandler(EventFontSizeSelected, value); }
        }

        [MergableProperty(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Localizable(true)]
        public ListBoxExItemCollection Items
        {
            get { return this.ListBox.Items; }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public DefaultColorTable ColorTable
        {
            get { return (RendererManager.Renderer as ColorRenderer).ColorTable; }
        }

        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override Color BackColor
        {
            get { return base.BackColor; }
            // The setter discards every value, so the background stays the white set in Init. The
            // attributes hide the property from the designer and from editors.
            set { }
        }

        protected override Size DefaultSize
        {
            // At 21 pixels tall, OnPaint's layout gives a 21 by 21 arrow square at the right edge.
            get { return new Size(150, 21); }
        }

        internal Boolean IsDropDown
        {
            get { return _popup.Visible; }
        }

        internal ListBoxEx ListBox
        {
            get { return _popup.ListBox; }
        }

        private ControlState ControlState
        {
            get
            {
                return _controlState;
            }
            set
            {
                // Only a real change repaints, so repeated MouseEnter or MouseLeave events do not
                // cause extra invalidation.
                if (_controlState != value)
                {
                    _controlState = value;
                    Invalidate();
                }
            }
        }

        public FontSizeSelectControl()
        {
            Init();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            DefaultColorTable colorTable = ColorTable;

            Color hoverColor = colorTable.BackHover;
            Color border = colorTable.Border;
            Color innerBorder = colorTable.InnerBorder;
            Color foreColor = colorTable.Fore;

            Graphics g = e.Graphics;

            Rectangle clientRect = ClientRectangle;

            // The arrow occupies a square as tall as the control at its right edge. At the default
            // 150x21 size that square is (129,0,21,21), and the text area becomes (3,0,123,21),
            // leaving a 3-pixel margin on each side.
            Rectangle triangleRect = new Rectangle(clientRect.Width - clientRect.Height, 0, clientRect.Height, clientRect.Height);
            Rectangle textRect = new Rectangle(3, 0, triangleRect.X - 6, clientRect.Height);

            if (!String.IsNullOrEmpty(this.Text))
            {
                TextRenderer.DrawText(g, this.Text, Font, textRect, ForeColor,
                    TextFormatFlags.EndEllipsis | TextFormatFlags.NoPrefix | TextFormatFlags.SingleLine | TextFormatFlags.VerticalCenter);
            }

            // Any state other than Normal fills the arrow square with the hover colors. The
            // highlight therefore shows both while hovered and while the open popup keeps the
            // state at Hover.
            if (_controlState != ControlState.Normal)
            {
                RenderHelper.RenderBackgroundInternal(g, triangleRect, hoverColor, border, innerBorder,
                    RoundStyle.None, true, false, LinearGradientMode.Vertical);
            }

            using (new SmoothingModeGraphics(g))
            {
                using (var brush = new SolidBrush(foreColor))
                {
                    RenderHelper.RenderArrowInternal(g, triangleRect, ArrowDirection.Down, brush);
                }
            }

            // Draw the border of the whole control.
            ControlPaint.DrawBorder(g, clientRect, border, ButtonBorderStyle.Solid);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                // Taking focus first lets this control receive later mouse-wheel messages, which
                // WndProc forwards to the list box while the popup is open.
                Focus();
                ShowPopup();
            }

            base.OnMouseDown(e);
        }

        protected override void OnMouseEnter(EventArgs e)
        {
            base.OnMouseEnter(e);

            ControlState = ControlState.Hover;
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);

            if (!IsDropDown)
            {
                ControlState = ControlState.Normal;
            }
        }

        protected override void WndProc(ref Message m)
        {
            // The base handles the message first. The wheel case then replays the same message
            // against the list box.
            base.WndProc(ref m);
            switch (m.Msg)
            {
                case (int)Messages.MOUSEWHEEL:
                    if (IsDropDown)
                    {
                        // Pass the active hWnd to ListBox so we can scroll it as a normal combo box when it is drop downed.
                        m.HWnd = ListBox.Handle;
                        ListBox.WndProcInternal(ref m);
                    }
                    break;
            }
        }

        private void ShowPopup()
        {
            // The method toggles: a click while the popup is open hides it instead of showing it
            // again.
            if (!IsDropDown)
            {
                _popup.Show(this, ClientRectangle);
            }
            else
            {
                _popup.Hide();
            }
        }

        private void Init()
        {
            // Enable these styles can reduce flicker when control state changed.
            SetStyle(ControlStyles.UserPaint | ControlStyles.ResizeRedraw |
                ControlStyles.Selectable | ControlStyles.SupportsTransparentBackColor |
                ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);

            // Set through base because this class's BackColor setter ignores every value.
            base.BackColor = Color.White;

            _popup = new FontSizePopup();
            // These handlers link the popup's selection to FontSizeSelected and its closing to the
            // hover reset. They are attached once, from the constructor.
            _popup.FontSizeSelected += new EventHandler<SelectedEventArgs>(PopupFontSizeSelected);
            _popup.VisibleChanged += new EventHandler(PopupVisibleChanged);
        }

        private void OnFontSizeSelected(SelectedEventArgs e)
        {
            // The pattern match skips the call when no handler is attached, since the stored entry
            // is then null.
            if (Events[EventFontSizeSelected] is EventHandler<SelectedEventArgs> eh)
            {
                eh(this, e);
            }
        }

        private void PopupVisibleChanged(object sender, EventArgs e)
        {
            // Converted to client coordinates so it can be tested against ClientRectangle.
            // OnMouseLeave skipped the reset while the popup was open, so it has to happen here.
            Point mouseLocation = PointToClient(Control.MousePosition);

            if (!_popup.Visible)
            {
                // If the user doesn't hover on this control but select a item in popup window,
                // we should set controlState as normal.
                if (!ClientRectangle.Contains(mouseLocation))
                { ControlState = ControlState.Normal; }
            }
        }

        private void PopupFontSizeSelected(object sender, SelectedEventArgs e)
        {
            // Text is updated before the event is raised, so a FontSizeSelected handler already
            // sees the new value in Text.
            Text = e.SelectedInfo;

            OnFontSizeSelected(e);
        }
    }
}
