using System.Drawing;
using System.Windows.Forms;

namespace Zalteno.Controls
{
    /// <summary>
    /// Draw-item arguments for a ListBoxEx row: the standard DrawItemEventArgs data plus the owning
    /// list box, through which the draw code can reach its items and row colours.
    /// </summary>
    public class ListBoxExItemRenderEventArgs : DrawItemEventArgs
    {
        #region 构造函数

        public ListBoxExItemRenderEventArgs(ListBoxEx listBox, Graphics graphics, Font font,
            Rectangle rect, int index, DrawItemState state, Color foreColor, Color backColor)
            : base(graphics, font, rect, index, state, foreColor, backColor)
        {
            _listBox = listBox;
        }

        #endregion

        #region 公共属性

        public ListBoxEx ListBox
        {
            get { return _listBox; }
        }

        #endregion

        ListBoxEx _listBox;
    }
}
