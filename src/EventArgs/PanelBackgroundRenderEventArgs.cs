/*
 * Paint data for a panel background that adds nothing to PaintEventArgs: a handler gets only the
 * Graphics and the clip rectangle to fill.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Zalteno.Controls
{
    /// <summary>
    /// PanelBase 背景的绘制事件参数.
    /// </summary>
    public class PanelBackgroundRenderEventArgs : PaintEventArgs
    {
        #region 构造函数

        public PanelBackgroundRenderEventArgs(Graphics graphics, Rectangle clipRect)
            : base(graphics, clipRect)
        {
        }

        #endregion
    }
}
