/*
 * Paint data for TrackBarEx tick marks: the trackbar, the track rectangle (also the clip
 * rectangle) and a list of tick positions. The list is the caller's own object, held by reference.
 * A handler therefore sees any later change to it, and any change a handler makes reaches the
 * caller. Dispose clears only the trackbar reference.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Zalteno.Controls
{
    /// <summary>
    /// 绘制 TrackBarEx 刻度的事件数据。
    /// </summary>
    public class TrackBarExTickRenderEventArgs : PaintEventArgs
    {
        #region 构造函数

        public TrackBarExTickRenderEventArgs(TrackBarEx trackBar,
            Graphics graphics, Rectangle trackRect, List<float> tickPosList)
            : base(graphics, trackRect)
        {
            _trackBar = trackBar;
            _trackRect = trackRect;
            _tickPosList = tickPosList;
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
        /// Same value as ClipRectangle.
        /// </summary>
        public Rectangle TrackRect
        {
            get
            {
                return _trackRect;
            }
        }

        /// <summary>
        /// 各刻度的位置.
        /// </summary>
        public List<float> TickPosList
        {
            get
            {
                return _tickPosList;
            }
        }

        #endregion


        #region 私有函数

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
        /// <summary>
        /// Not null-checked, so TickPosList returns null if null was passed.
        /// </summary>
        List<float> _tickPosList;
    }
}
