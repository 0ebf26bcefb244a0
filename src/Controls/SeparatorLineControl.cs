/*
 * A control with a transparent background whose whole client area is drawn by the current shared
 * renderer, which receives the control and its client rectangle. It repaints on resize and on
 * every RendererManager change until disposed.
 */
namespace Zalteno.Controls
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    /// 由绘图器绘制的分隔线控件.
    /// </summary>
    public class SeparatorLineControl : Control
    {
        #region 构造函数

        public SeparatorLineControl()
        {
            SetStyle(ControlStyles.UserPaint | ControlStyles.ResizeRedraw | ControlStyles.SupportsTransparentBackColor | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
            // Assigning Transparent relies on the SupportsTransparentBackColor style set on the
            // line above; without that style the setter throws.
            base.BackColor = Color.Transparent;
            RendererManager.RendererChanged += new EventHandler(RendererChanged);
        }

        #endregion


        #region 保护属性

        protected RendererBase Renderer
        {
            get { return RendererManager.Renderer; }
        }

        #endregion


        #region 私有函数

        protected override void OnPaint(PaintEventArgs e)
        {
            // The base call comes first, so Paint handlers run before the renderer draws on top.
            base.OnPaint(e);
            using (SeparatorLineControlRenderEventArgs ee =
                new SeparatorLineControlRenderEventArgs(this, e.Graphics, ClientRectangle))
            {
                Renderer.DrawSeparatorLineControl(ee);
            }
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
    }
}
