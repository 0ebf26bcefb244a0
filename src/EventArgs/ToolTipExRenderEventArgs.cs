/*
 * Paint data for a ToolTipEx background: just the Graphics and the clip rectangle, with no extra
 * members.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Zalteno.Controls
{
    /// <summary>
    /// 绘制提示框背景的事件数据。
    /// </summary>
    public class ToolTipExRenderEventArgs : PaintEventArgs
    {
        #region 构造函数

        public ToolTipExRenderEventArgs(Graphics graphics, Rectangle clipRect)
            : base(graphics, clipRect)
        {
        }

        #endregion
    }
}
