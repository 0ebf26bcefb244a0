/*
 * Paint arguments for a border draw that add three settable options to the graphics and clip
 * rectangle: round style, corner radius and whether an inner border is drawn. The constructor
 * assigns none of them, so each starts at its type's zero value, and RoundStyle.None is that zero.
 * The setters only store, so a negative radius or a radius with RoundStyle.None is kept as given
 * for the draw code to handle.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Zalteno.Controls
{
    /// <summary>
    /// 绘制边框的事件数据。默认绘制直角的单线边框.
    /// </summary>
    public class BorderRenderEventArgs : PaintEventArgs
    {
        #region 构造函数

        public BorderRenderEventArgs(Graphics graphics, Rectangle clipRect)
            : base(graphics, clipRect)
        {
        }

        #endregion


        #region 公共属性

        /// <summary>
        /// 圆角样式, 默认 None.
        /// </summary>
        public RoundStyle RoundStyle
        {
            get
            {
                return _roundStyle;
            }
            set
            {
                _roundStyle = value;
            }
        }

        /// <summary>
        /// 圆角大小, 默认 0.
        /// </summary>
        public int Radius
        {
            get
            {
                return _radius;
            }
            set
            {
                _radius = value;
            }
        }

        /// <summary>
        /// 是否绘制内边框, 默认 false.
        /// </summary>
        public bool DrawInnerBorder
        {
            get
            {
                return _drawInnerBorder;
            }
            set
            {
                _drawInnerBorder = value;
            }
        }

        #endregion


        RoundStyle _roundStyle;
        int _radius;
        bool _drawInnerBorder;
    }
}
