/*
 * A SplitContainer that paints its splitter through the shared renderer and draws an 80-pixel
 * collapse button centred on it. Mouse movement tracks whether the pointer is over the button; a
 * left press on the button is withheld from the base class, and a release still over it toggles
 * between collapsing the first panel to zero and restoring the saved distance and minimum size.
 * The arrow points toward the first panel while expanded and away from it while collapsed.
 */
namespace Zalteno.Controls
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    /// 分隔条上带折叠按钮的 SplitContainer: 点击按钮折叠第一个面板, 再次点击还原.
    /// </summary>
    public class SplitContainerEx : SplitContainer
    {
        #region 构造函数

        public SplitContainerEx()
        {
            SetStyle(ControlStyles.UserPaint | ControlStyles.ResizeRedraw | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
            RendererManager.RendererChanged += new EventHandler(RendererChanged);
        }

        #endregion


        #region 公共属性

        /// <summary>
        /// 获取折叠按钮上箭头区域的宽度.
        /// </summary>
        public int DefaultArrowWidth
        {
            get { return 16; }
        }

        #endregion


        #region 保护属性

        protected RendererBase Renderer
        {
            get { return RendererManager.Renderer; }
        }

        #endregion


        #region 私有属性

        /// <summary>
        /// 折叠按钮的区域, 在分隔条的中间.
        /// </summary>
        private Rectangle ButtonRect
        {
            get
            {
                // Example: a horizontal splitter 400 wide at X 0 gives X = (400 - 80) / 2 = 160
                // and width 80, so the button spans 160 to 240; a splitter shorter than 80 gives a
                // negative offset and the button overhangs both ends.
                Rectangle rect = SplitterRectangle;
                if (Orientation == Orientation.Horizontal)
                {
                    rect.X += (rect.Width - ButtonLength) / 2;
                    rect.Width = ButtonLength;
                }
                else
                {
                    rect.Y += (rect.Height - ButtonLength) / 2;
                    rect.Height = ButtonLength;
                }
                return rect;
            }
        }

        #endregion


        #region 私有函数

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Graphics g = e.Graphics;
            using (SplitContainerExSpliterBackgroundRenderEventArgs background =
                new SplitContainerExSpliterBackgroundRenderEventArgs(g, SplitterRectangle))
            {
                Renderer.DrawSplitContainerExSpliterBackground(background);
            }

            ArrowDirection direction = Orientation == Orientation.Horizontal ? ArrowDirection.Up : ArrowDirection.Left;
            if (_collapsed)
            {
                direction = Orientation == Orientation.Horizontal ? ArrowDirection.Down : ArrowDirection.Right;
            }
            using (SplitContainerExButtonRenderEventArgs button =
                new SplitContainerExButtonRenderEventArgs(this, g, ButtonRect, _buttonState, direction))
            {
                Renderer.DrawSplitContainerExButton(button);
            }
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            // SetButtonState repaints only when the state actually changes.
            SetButtonState(ButtonRect.Contains(e.Location) ? ControlState.Hover : ControlState.Normal);
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            SetButtonState(ControlState.Normal);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            //按下折叠按钮时不开始拖动分隔条.
            if (e.Button == MouseButtons.Left && ButtonRect.Contains(e.Location))
            {
                // The flag pairs this press with the next mouse-up, which then also skips the base
                // handling.
                _buttonDown = true;
                return;
            }
            base.OnMouseDown(e);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            if (_buttonDown)
            {
                _buttonDown = false;
                // Releasing outside the button cancels the toggle, yet the base mouse-up is still
                // skipped because the base never saw the press.
                if (ButtonRect.Contains(e.Location))
                {
                    ToggleCollapse();
                }
                return;
            }
            base.OnMouseUp(e);
        }

        protected override void Dispose(Boolean disposing)
        {
            if (disposing)
            {
                RendererManager.RendererChanged -= new EventHandler(RendererChanged);
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// 折叠第一个面板, 或还原到折叠前的位置.
        /// </summary>
        private void ToggleCollapse()
        {
            if (_collapsed)
            {
                _collapsed = false;
                // The distance is set while the minimum is still zero, and the saved minimum is
                // put back after it.
                SplitterDistance = _lastDistance;
                Panel1MinSize = _lastPanel1MinSize;
            }
            else
            {
                _lastDistance = SplitterDistance;
                _lastPanel1MinSize = Panel1MinSize;
                _collapsed = true;
                // The minimum is cleared before the distance because SplitterDistance rejects a
                // value below Panel1MinSize.
                Panel1MinSize = 0;
                SplitterDistance = 0;
            }
            // A full repaint is needed so the arrow flips direction.
            Invalidate();
        }

        private void SetButtonState(ControlState state)
        {
            if (_buttonState != state)
            {
                _buttonState = state;
                // Only the button area is invalidated, which is all that the state change alters.
                Invalidate(ButtonRect);
            }
        }

        private void RendererChanged(object sender, EventArgs e)
        {
            Invalidate(false);
        }

        #endregion


        /// <summary>
        /// Length of the button along the splitter, in pixels.
        /// </summary>
        private const int ButtonLength = 80;
        /// <summary>
        /// Only Hover or Normal is ever assigned here.
        /// </summary>
        private ControlState _buttonState;
        /// <summary>
        /// Set by a left press on the button and cleared by the next mouse-up.
        /// </summary>
        private bool _buttonDown;
        private bool _collapsed;
        /// <summary>
        /// Saved when collapsing and read back when restoring; they hold meaning only while
        /// collapsed.
        /// </summary>
        private int _lastDistance;
        private int _lastPanel1MinSize;
    }
}
