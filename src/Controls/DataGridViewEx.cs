namespace Zalteno.Controls
{
    using System;
    using System.Windows.Forms;

    /// <summary>
    /// 颜色与列标题由绘图器设置和绘制的 DataGridView.
    /// </summary>
    public class DataGridViewEx : DataGridView
    {
        #region 构造函数

        public DataGridViewEx()
        {
            // The renderer sets colors now and again on every renderer change.
            Renderer.InitDataGridViewEx(this);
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

        protected override void OnCellPainting(DataGridViewCellPaintingEventArgs e)
        {
            base.OnCellPainting(e);
            // Custom drawing applies only to cells that no CellPainting handler has already drawn.
            if (!e.Handled)
            {
                Renderer.DrawDataGridViewExCell(new DataGridViewExCellRenderEventArgs(this, e));
            }
        }

        protected override void Dispose(Boolean disposing)
        {
            if (disposing)
            {
                // The static event would otherwise keep this grid alive after disposal.
                RendererManager.RendererChanged -= new EventHandler(RendererChanged);
            }
            base.Dispose(disposing);
        }

        private void RendererChanged(object sender, EventArgs e)
        {
            Renderer.InitDataGridViewEx(this);
            Invalidate(false);
        }

        #endregion
    }
}
