/*
 * Paint data for a scroll bar track: the track rectangle, which also serves as the base clip
 * rectangle, and the bar's orientation. Both are fixed at construction and exposed read-only.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Zalteno.Controls
{
    /// <summary>
    /// 绘制滚动条滑道的事件数据。
    /// </summary>
    public class ScrollBarRenderTrackEventArgs : PaintEventArgs
    {
        #region 构造函数

        public ScrollBarRenderTrackEventArgs(Graphics graphics, Rectangle trackRect,
            Orientation orientation, bool enabled)
            : base(graphics, trackRect)
        {
            _trackRect = trackRect;
            _orientation = orientation;
        }

        #endregion


        #region 公共属性

        /// <summary>
        /// Equal to ClipRectangle.
        /// </summary>
        public Rectangle TrackRectangle
        {
            get
            {
                return _trackRect;
            }
        }

        public Orientation Orientation
        {
            get
            {
                return _orientation;
            }
        }

        #endregion


        Rectangle _trackRect;
        Orientation _orientation;
    }
}
