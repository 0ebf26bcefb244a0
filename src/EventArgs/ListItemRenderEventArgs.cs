/*
 * Paint arguments for one ListItem in a given control state; both are read-only after
 * construction.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Zalteno.Controls
{
    /// <summary>
    /// 绘制 ListItem 的事件数据。
    /// </summary>
    public class ListItemRenderEventArgs : PaintEventArgs
    {
        #region 构造函数

        public ListItemRenderEventArgs(ListItem listItem,
            Graphics graphics, Rectangle clipRect, ControlState controlState)
            : base(graphics, clipRect)
        {
            _listItem = listItem;
            // The state is a copy of an enum value, so it stays readable after Dispose.
            _controlState = controlState;
        }

        #endregion


        #region 公共属性

        public ListItem ListItem
        {
            get
            {
                return _listItem;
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
        /// After the base cleanup the ListItem reference is dropped, so the ListItem property
        /// returns null once this object has been disposed, for example at the end of a using
        /// block.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            if (disposing)
            {
                _listItem = null;
            }
        }

        #endregion


        ListItem _listItem;
        ControlState _controlState;
    }
}
