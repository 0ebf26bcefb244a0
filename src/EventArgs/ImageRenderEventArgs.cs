/*
 * Paint arguments for drawing one image into a clip rectangle, with a read-only image reference
 * and an optional colour to be treated as transparent. MakeTransparent and Transparent are
 * independent plain fields; Transparent starts as default(Color), which is Color.Empty.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Zalteno.Controls
{
    /// <summary>
    /// 绘制图像的事件数据。
    /// </summary>
    public class ImageRenderEventArgs : PaintEventArgs
    {
        #region 构造函数

        public ImageRenderEventArgs(Graphics graphics, Image image, Rectangle clipRect)
            : base(graphics, clipRect)
        {
            // Stored as passed, including null.
            _image = image;
        }

        #endregion


        #region 公共属性

        public Image Image
        {
            get
            {
                return _image;
            }
        }

        /// <summary>
        /// 是否把 <see cref="Transparent"/> 颜色绘成透明, 默认 false.
        /// </summary>
        public bool MakeTransparent
        {
            get
            {
                return _makeTransparent;
            }
            set
            {
                _makeTransparent = value;
            }
        }

        /// <summary>
        /// 绘成透明的颜色.
        /// </summary>
        public Color Transparent
        {
            get
            {
                return _transparent;
            }
            set
            {
                _transparent = value;
            }
        }

        #endregion


        Image _image;
        bool _makeTransparent;
        Color _transparent;
    }
}
