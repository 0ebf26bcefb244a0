/*
 * A TabControl whose whole surface is drawn by the shared renderer, which receives this control
 * and the Graphics. With DrawCloseButton on, tab padding is widened to leave room for a 12-pixel
 * close square near each tab's right end, and a left click inside a square removes that page and
 * disposes it. Every mouse move or leave repaints the whole control, and RendererManager changes
 * repaint it until the control is disposed.
 */
namespace Zalteno.Controls
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    /// 由绘图器绘制选项卡的 TabControl, 每个选项卡可带关闭按钮.
    /// </summary>
    public class TabControlEx : TabControl
    {
        #region 构造函数

        public TabControlEx()
        {
            // UpdateStyles applies the styles just set to the existing window.
            SetStyle(ControlStyles.UserPaint | ControlStyles.ResizeRedraw | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
            UpdateStyles();
            RendererManager.RendererChanged += new EventHandler(RendererChanged);
        }

        #endregion


        #region 公共属性

        /// <summary>
        /// 获取或设置是否在每个选项卡上绘制关闭按钮.
        /// </summary>
        [DefaultValue(false)]
        public bool DrawCloseButton
        {
            get { return _drawCloseButton; }
            set
            {
                if (_drawCloseButton != value)
                {
                    _drawCloseButton = value;
                    //给关闭按钮留出位置.
                    Padding = new Point(Padding.X + (value ? CloseButtonPadding : -CloseButtonPadding), Padding.Y);
                    Invalidate();
                }
            }
        }

        #endregion


        #region 保护属性

        protected RendererBase Renderer
        {
            get { return RendererManager.Renderer; }
        }

        #endregion


        #region 公共函数

        /// <summary>
        /// 获取选项卡上关闭按钮的区域: 选项卡右端的一个小方块.
        /// </summary>
        /// <param name="tabRect">选项卡的区域.</param>
        public Rectangle GetCloseButtonRect(Rectangle tabRect)
        {
            // Example: for a tab from X 0 to 100 at Y 2 with height 20, the square is at X 100 -
            // 12 - 3 = 85, Y 2 + (20 - 12) / 2 = 6, 12 by 12, leaving 3 pixels to the tab's right
            // edge.
            return new Rectangle(
                tabRect.Right - CloseButtonSize - 3,
                tabRect.Y + (tabRect.Height - CloseButtonSize) / 2,
                CloseButtonSize,
                CloseButtonSize);
        }

        #endregion


        #region 私有函数

        protected override void OnPaint(PaintEventArgs e)
        {
            // The base is not called, so the Paint event is not raised and the renderer draws all
            // tabs itself.
            Renderer.DrawTabControlExTabPages(new TabControlExTabPagesRenderEventArgs(this, e.Graphics));
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            // Each move repaints the whole control, not only the tab strip.
            Invalidate();
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            Invalidate();
        }

        protected override void OnMouseClick(MouseEventArgs e)
        {
            if (_drawCloseButton && e.Button == MouseButtons.Left)
            {
                // Tabs are tested in index order and the loop stops at the first hit, so at most
                // one page is removed per click.
                for (int i = 0; i < TabCount; i++)
                {
                    if (GetCloseButtonRect(GetTabRect(i)).Contains(e.Location))
                    {
                        TabPage page = TabPages[i];
                        TabPages.RemoveAt(i);
                        // RemoveAt only detaches the page; Dispose then frees it along with its
                        // child controls.
                        page.Dispose();
                        break;
                    }
                }
            }
            // The base click runs after any removal, so MouseClick handlers see the tab already
            // gone.
            base.OnMouseClick(e);
        }

        protected override void Dispose(Boolean disposing)
        {
            if (disposing)
            {
                RendererManager.RendererChanged -= new EventHandler(RendererChanged);
            }
            base.Dispose(disposing);
        }

        private void RendererChanged(object sender, EventArgs e)
        {
            Invalidate(false);
        }

        #endregion


        private const int CloseButtonSize = 12;
        private const int CloseButtonPadding = 10;
        private bool _drawCloseButton;
    }
}
