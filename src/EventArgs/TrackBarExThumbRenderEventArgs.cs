/*
 * Paint data for a TrackBarEx thumb. The base clip rectangle is the whole track rectangle, not the
 * thumb, so a handler may paint anywhere along the track. The thumb's own bounds come from
 * ThumbRect, together with its ControlState and the owning trackbar, whose reference Dispose
 * clears.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Zalteno.Controls
{
    /// <summary>
    /// 绘制 TrackBarEx 滑块的事件数据。
    /// </summary>
    public class TrackBarExThumbRenderEventArgs : PaintEventArgs
    {
        #region 构造函数

        public TrackBarExThumbRenderEventArgs(TrackBarEx trackBar,
            Graphics graphics, Rectangle trackRect, Rectangle thumbRect, ControlState controlState)
            : base(graphics, trackRect)
        {
            _trackBar = trackBar;
            _thumbRect = thumbRect;
            _controlState = controlState;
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

        public Rectangle ThumbRect
        {
            get
            {
                return _thumbRect;
            }
        }

        public ControlState ControlState
        {
            get
            {
                return _controlState;
            }
        }

        #endregion


        #region 私有函数

        /// <summary>
        /// Runs the base disposal first, then, on explicit disposal, drops the trackbar reference.
        /// TrackBar returns null afterwards.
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
        Rectangle _thumbRect;
        ControlState _controlState;
    }
}
