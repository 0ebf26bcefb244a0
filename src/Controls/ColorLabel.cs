/*
 * Draws a small swatch control that fills its area with a chosen colour and outlines it with a
 * border colour. The mouse enter and leave overrides flip a hover flag and repaint, and the paint
 * override reads that flag to choose between an inset swatch and a full-size swatch with an extra
 * white inner border. The background is fixed to transparent, so the margin left around the inset
 * swatch shows the parent.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Zalteno.Controls
{
    internal class ColorLabel : Control
    {
        public ColorLabel()
        {
            SetStyles();
            base.BackColor = Color.Transparent;
        }

        /// <summary>
        /// Set to Hover on mouse enter and to Normal on mouse leave; before any mouse event it
        /// holds the enum's default value.
        /// </summary>
        private ControlState _controlState;

        private Color _color = SystemColors.Control;
        private Color _borderColor = Color.FromArgb(100, 100, 100);

        [System.ComponentModel.DefaultValue(typeof(Color), "100, 100, 100")]
        public Color BorderColor
        {
            get { return _borderColor; }
            set
            {
                _borderColor = value; Invalidate();
            }
        }

        [System.ComponentModel.DefaultValue(typeof(Color), "Control")]
        public Color Color
        {
            get { return _color; }
            set { _color = value; Invalidate(); }
        }

        /// <summary>
        /// The setter discards every assignment, so the transparent value set in the constructor is
        /// the only background the control ever has.
        /// </summary>
        [System.ComponentModel.DefaultValue(typeof(Color), "Transparent")]
        public override Color BackColor
        {
            get { return base.BackColor; }
            set { }
        }

        protected override Size DefaultSize
        {
            get
            {
                return new Size(18, 18);
            }
        }

        private void SetStyles()
        {
            // SupportsTransparentBackColor is required for the Color.Transparent assignment in the
            // constructor to be accepted, and double buffering with AllPaintingInWmPaint avoids
            // flicker on the hover repaints.
            SetStyle(ControlStyles.UserPaint | ControlStyles.ResizeRedraw | ControlStyles.SupportsTransparentBackColor | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
             UpdateStyles();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Graphics g = e.Graphics;
            Rectangle clientRect = ClientRectangle;
            // In the normal state the rectangle shrinks by one pixel per side, so an 18x18 control
            // paints a 16x16 swatch with a transparent ring around it; when hovered the swatch
            // fills the full area.
            if (_controlState == ControlState.Normal)
            {
                clientRect.Inflate(-1, -1);
            }
            using (SolidBrush brush = new SolidBrush(_color))
            {
                g.FillRectangle(brush, clientRect);
            }
            ControlPaint.DrawBorder(g, clientRect, _borderColor, ButtonBorderStyle.Solid);
            // When hovered, a second white border is drawn one pixel inside the outer border,
            // giving a double outline.
            if (_controlState != ControlState.Normal)
            {
                clientRect.Inflate(-1, -1);
                ControlPaint.DrawBorder(g, clientRect, Color.White, ButtonBorderStyle.Solid);
            }
        }


        protected override void OnMouseEnter(System.EventArgs e)
        {
            base.OnMouseEnter(e);
            _controlState = ControlState.Hover;
            Invalidate();
        }

        protected override void OnMouseLeave(System.EventArgs e)
        {
            base.OnMouseLeave(e);
            _controlState = ControlState.Normal;
            Invalidate();
        }

    }
}
