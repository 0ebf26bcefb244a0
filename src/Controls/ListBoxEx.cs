/*
 * A list box whose items are all painted at a fixed height by the shared renderer from
 * RendererManager, given this control so it can read the items and the two row colours. Items
 * added through the typed Items wrapper are stored in the base ListBox list, so e.Index in a draw
 * call refers to the same entry. The control subscribes to RendererChanged when it is built and
 * unsubscribes in Dispose, repainting whenever the renderer is swapped.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Zalteno.Controls
{
    /// <summary>
    /// 由渲染器绘制 ListBoxExItem 项的列表框，行背景色交替。
    /// </summary>
    public class ListBoxEx : ListBox
    {
        #region 字段

        private ListBoxExItemCollection _items;
        private Color _rowBackColor1 = Color.White;
        private Color _rowBackColor2 = Color.FromArgb(244, 248, 252);

        #endregion

        #region 构造函数

        public ListBoxEx()
            : base()
        {
            // OwnerDrawFixed makes the base list call OnDrawItem for each visible item with one
            // uniform height; without it the renderer below is never reached.
            base.DrawMode = DrawMode.OwnerDrawFixed;
            // The wrapper only points back at this control and holds no items of its own.
            _items = new ListBoxExItemCollection(this);
            // The static event keeps this control reachable until Dispose removes the handler.
            RendererManager.RendererChanged += new EventHandler(RendererChanged);
        }

        #endregion

        #region 公共属性

        /// <summary>
        /// 获取列表中的项。
        /// </summary>
        [MergableProperty(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Localizable(true)]
        public new ListBoxExItemCollection Items
        {
            // Hides ListBox.Items; code that casts to ListBox still reaches the untyped base list,
            // which holds the same entries.
            get { return _items; }
        }

        /// <summary>
        /// 偶数行的背景色。
        /// </summary>
        [DefaultValue(typeof(Color), "White")]
        public Color RowBackColor1
        {
            get { return _rowBackColor1; }
            set
            {
                _rowBackColor1 = value;
                // Repaints the whole control on every assignment, even of the same colour.
                Invalidate();
            }
        }

        /// <summary>
        /// 奇数行的背景色。
        /// </summary>
        [DefaultValue(typeof(Color), "244, 248, 252")]
        public Color RowBackColor2
        {
            get { return _rowBackColor2; }
            set
            {
                _rowBackColor2 = value;
                Invalidate();
            }
        }

        #endregion

        #region 内部函数

        /// <summary>
        /// 把消息交给列表框处理，例如下拉时的鼠标滚轮消息。
        /// </summary>
        internal void WndProcInternal(ref Message m)
        {
            // Exposes the protected WndProc so other code in this assembly can push a message
            // through this list box's normal processing.
            WndProc(ref m);
        }

        #endregion

        #region 覆盖函数

        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            // The base call raises DrawItem first, so the renderer's output lands on top of
            // anything its handlers drew.
            base.OnDrawItem(e);
            RendererManager.Renderer.DrawListBoxExItem(new ListBoxExItemRenderEventArgs(
                this, e.Graphics, e.Font, e.Bounds, e.Index, e.State, ForeColor, BackColor));
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // A new delegate for the same method on the same instance compares equal, so this
                // removes the handler added in the constructor.
                RendererManager.RendererChanged -= new EventHandler(RendererChanged);
            }
            base.Dispose(disposing);
        }

        #endregion

        #region 私有函数

        private void RendererChanged(object sender, EventArgs e)
        {
            Invalidate();
        }

        #endregion
    }
}
