/*
 * A typed view over the owning ListBoxEx's base Items list. It stores nothing; each member casts
 * the owner to ListBox to reach the hidden base collection, so count, indexing and Add always
 * agree with what the list box draws.
 */
using System.Windows.Forms;

namespace Zalteno.Controls
{
    /// <summary>
    /// ListBoxEx 的项集合，保存在列表框自己的 Items 中。
    /// </summary>
    public class ListBoxExItemCollection
    {
        #region 字段

        private ListBoxEx _owner;

        #endregion

        #region 构造函数

        internal ListBoxExItemCollection(ListBoxEx owner)
        {
            _owner = owner;
        }

        #endregion

        #region 公共属性

        public int Count
        {
            get { return ((ListBox)_owner).Items.Count; }
        }

        public ListBoxExItem this[int index]
        {
            // Throws InvalidCastException if an object that is not a ListBoxExItem was placed in
            // the base list directly.
            get { return (ListBoxExItem)((ListBox)_owner).Items[index]; }
        }

        #endregion

        #region 公共函数

        /// <summary>
        /// 添加一项，返回它的索引。
        /// </summary>
        public int Add(ListBoxExItem item)
        {
            return ((ListBox)_owner).Items.Add(item);
        }

        #endregion
    }
}
