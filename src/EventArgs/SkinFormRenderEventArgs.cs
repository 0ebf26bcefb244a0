/*
 * Paint data for a SkinForm: the Graphics and clip rectangle plus the form being painted, whose
 * reference is dropped when the args are disposed.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Zalteno.Controls
{
    /// <summary>
    /// 绘制皮肤窗体的事件数据。
    /// </summary>
    public class SkinFormRenderEventArgs : PaintEventArgs
    {
        #region 构造函数

        public SkinFormRenderEventArgs(SkinForm skinForm, Graphics graphics, Rectangle clipRect)
            : base(graphics, clipRect)
        {
            _skinForm = skinForm;
        }

        #endregion


        #region 公共属性

        public SkinForm SkinForm
        {
            get
            {
                return _skinForm;
            }
        }

        #endregion


        #region 私有函数

        /// <summary>
        /// Calls the base first, then, on explicit disposal, clears the form reference so these
        /// args stop keeping the form reachable. After that, SkinForm returns null.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            if (disposing)
            {
                _skinForm = null;
            }
        }

        #endregion


        SkinForm _skinForm;
    }
}
