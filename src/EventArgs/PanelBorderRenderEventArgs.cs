/*
 * Paint data for a panel border: the Graphics and clip rectangle from PaintEventArgs plus the
 * PanelBase whose border is drawn, exposed read-only through Panel.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Zalteno.Controls
{
    /// <summary>
    /// PanelBase 边线的绘制事件参数.
    /// </summary>
    public class PanelBorderRenderEventArgs : PaintEventArgs
    {
        #region 构造函数

        public PanelBorderRenderEventArgs(PanelBase panel, Graphics graphics, Rectangle clipRect)
            : base(graphics, clipRect)
        {
            _panel = panel;
        }

        #endregion


        #region 公共属性

        /// <summary>
        /// 获取要绘制边线的 PanelBase.
        /// </summary>
        public PanelBase Panel
        {
            get
            {
                return _panel;
            }
        }

        #endregion


        /// <summary>
        /// Set only by the constructor, with no null check, so Panel returns whatever the caller
        /// passed.
        /// </summary>
        PanelBase _panel;
    }
}
