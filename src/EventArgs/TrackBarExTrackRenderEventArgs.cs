/*
 * Paint data for a TrackBarEx track: the trackbar, the track rectangle that also serves as the
 * clip rectangle, and the thumb rectangle, so a handler knows where the thumb sits on the track.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Zalteno.Controls
{
    /// <summary>
    /// 绘制 TrackBarEx 滑道的事件数据。
    /// </summary>
    public class TrackBarExTrackRenderEventArgs : PaintEventArgs
    {
        #region 构造函数

        public TrackBarExTrackRenderEventArgs(TrackBarEx trackBar,
            Graphics graphics, Rectangle trackRect, Rectangle thumbRect)
            : base(graphics, trackRect)
        {
            _trackBar = trackBar;
            _trackRect = trackRect;
            _thumbRect = thumbRect;
        }

        #endregion


        #region 公共属性

        public TrackBarEx TrackBar
        {
            get
            {
                return _trackBar;
            }
        }

        /// <summary>
        /// Same value as ClipRectangle, since trackRect goes to both.
        /// </summary>
        public Rectangle TrackRect
        {
            get
            {
                return _trackRect;
            }
        }

        public Rectangle ThumbRect
        {
            get
            {
                return _thumbRect;
            }
        }

        #endregion


        #region 私有函数

        /// <summary>
        /// Clears only the trackbar reference, after the base disposal. The rectangles are value
        /// copies and need no cleanup.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            if (disposing)
            {
                _trackBar = null;
            }
        }

        #endregion


        TrackBarEx _trackBar;
        Rectangle _trackRect;
        Rectangle _thumbRect;
    }
}
