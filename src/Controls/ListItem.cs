/*
 * A Button whose look comes entirely from the shared renderer's DrawListItem, based on the item's
 * own ControlState. Selection is sticky: a single left click sets Selected, the state becomes
 * Selectd, and hover changes are ignored until code sets Selected back to false, which returns the
 * state to Normal. Every instance listens to the static RendererManager.RendererChanged to
 * repaint, and detaches in Dispose.
 */
namespace Zalteno.Controls
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    public class ListItem : Button
    {
        private ControlState _controlState;
        private Boolean _selected = false;
        /// <summary>
        /// 30 matches the DefaultValue attribute, so the designer does not serialize an untouched
        /// value. Changing it only triggers a repaint.
        /// </summary>
        private Int32 _leftOffset = 30;

        [DefaultValue(false)]
        public Boolean Selected
        {
            get
            {
                return _selected;
            }
            set
            {
                if (_selected != value)
                {
                    _selected = value;
                    // Clearing Selected goes straight to Normal, even with the cursor over the
                    // item, until the next MouseEnter.
                    ControlState = value ? ControlState.Selectd : ControlState.Normal;
                }
            }
        }

        [DefaultValue(30)]
        public Int32 LeftOffset
        {
            get
            {
                return _leftOffset;
            }
            set
            {
                if (_leftOffset != value)
                {
                    _leftOffset = value;
                    Invalidate();
                }
            }
        }
        
        /// <summary>
        /// Overridden so the DefaultValue attribute matches the Transparent value set in Init.
        /// </summary>
        [DefaultValue(typeof(Color), "Transparent")]
        public override Color BackColor
        {
            get
            {
                return base.BackColor;
            }
            set
            {
                base.BackColor = value;
            }
        }
        
        protected RendererBase Renderer
        {
            get { return RendererManager.Renderer; }
        }

        protected ControlState ControlState
        {
            get
            {
                return _controlState;
            }
            set
            {
                if (_controlState != value)
                {
                    _controlState = value;
                    Invalidate();
                }
            }
        }

        public ListItem()
        {
            Init();
        }

        protected override void OnMouseEnter(EventArgs e)
        {
            base.OnMouseEnter(e);

            if (!Selected)
            {
                ControlState = ControlState.Hover;
            }
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);

            if (!Selected)
            {
                ControlState = ControlState.Normal;
            }
        }

        protected override void OnMouseClick(MouseEventArgs e)
        {
            // Only a single left click selects. Nothing in this class deselects on click.
            if (e.Button == MouseButtons.Left && e.Clicks == 1)
            {
                Selected = true;
            }

            base.OnMouseClick(e);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            // Only the background is painted through the base class. The Button's own OnPaint
            // output is skipped and the renderer's drawing replaces it.
            base.OnPaintBackground(e);

            using (ListItemRenderEventArgs ee = 
                new ListItemRenderEventArgs(this, e.Graphics, ClientRectangle, _controlState))
            {
                Renderer.DrawListItem(ee);
            }
        }

        protected override void Dispose(Boolean disposing)
        {
            if (disposing)
            {
                // A new delegate with the same target and method compares equal, so this removes
                // the handler added in Init. Until then, the static event keeps a reference to the
                // item.
                RendererManager.RendererChanged -= new EventHandler(RendererChanged);
            }
            base.Dispose(disposing);
        }

        private void Init()
        {
            SetStyle(ControlStyles.UserPaint | ControlStyles.ResizeRedraw | ControlStyles.AllPaintingInWmPaint, true);
            // UpdateStyles applies the new styles to a handle that may already exist.
            UpdateStyles();

            base.BackColor = Color.Transparent;

            RendererManager.RendererChanged += new EventHandler(RendererChanged);
        }

        private void RendererChanged(object sender, EventArgs e)
        {
            // Invalidate(false) repaints this item without invalidating any child controls.
            Invalidate(false);
        }
    }
}
