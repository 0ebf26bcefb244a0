/*
 * A panel that hands its painting to the current shared renderer: background first, then the
 * rounded border, then the base Panel paint, which raises the Paint event. The border arguments
 * receive this panel, which is where RoundStyle and Radius are held. A RendererManager change
 * repaints the panel until it is disposed, when the subscription is dropped.
 */
namespace Zalteno.Controls
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    /// 由绘图器绘制背景与圆角边线的面板.
    /// </summary>
    public class PanelBase : Panel
    {
        #region 构造函数

        public PanelBase()
        {
            // UserPaint with AllPaintingInWmPaint skips the separate background erase so OnPaint
            // draws everything; double buffering and ResizeRedraw avoid flicker and stale edges
            // when the size changes.
            SetStyle(ControlStyles.UserPaint | ControlStyles.ResizeRedraw | ControlStyles.SupportsTransparentBackColor | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
            RendererManager.RendererChanged += new EventHandler(RendererChanged);
        }

        #endregion


        #region 公共属性

        /// <summary>
        /// 获取或设置边线的圆角样式.
        /// </summary>
        [DefaultValue(typeof(RoundStyle), "All")]
        public RoundStyle RoundStyle
        {
            get { return _roundStyle; }
            set
            {
                // Repaints only when the value actually changes.
                if (_roundStyle != value)
                {
                    _roundStyle = value;
                    Invalidate();
                }
            }
        }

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

        #endregion


        #region 保护属性

        /// <summary>
        /// Looked up on every paint, so a renderer swapped into RendererManager is used at the next
        /// repaint.
        /// </summary>
        protected RendererBase Renderer
        {
            get { return RendererManager.Renderer; }
        }

        #endregion


        #region 私有函数

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            Rectangle rect = ClientRectangle;
            // Each argument object is scoped to its own draw call and disposed right after it.
            using (PanelBackgroundRenderEventArgs background = new PanelBackgroundRenderEventArgs(g, rect))
            {
                Renderer.DrawPanelBackground(background);
            }
            using (PanelBorderRenderEventArgs border = new PanelBorderRenderEventArgs(this, g, rect))
            {
                Renderer.DrawPanelBorder(border);
            }
            // Called last, so Paint handlers draw over the renderer's background and border.
            base.OnPaint(e);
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
            // Passing false repaints this panel but not its child controls.
            Invalidate(false);
        }

        #endregion


        private RoundStyle _roundStyle = RoundStyle.All;
        private int _radius = 8;
    }
}
