/*
 * Paint data for a SplitContainerEx splitter background, holding only the Graphics and the
 * splitter rectangle as the clip rectangle.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Zalteno.Controls
{
    /// <summary>
    /// SplitContainerEx 分隔条背景的绘制事件参数.
    /// </summary>
    public class SplitContainerExSpliterBackgroundRenderEventArgs : PaintEventArgs
    {
        #region 构造函数

        public SplitContainerExSpliterBackgroundRenderEventArgs(Graphics graphics, Rectangle splitterRect)
            : base(graphics, splitterRect)
        {
        }

        #endregion
    }
}
