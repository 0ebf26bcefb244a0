/*
 * A plain holder for one list entry: text, an optional image and an arbitrary tag object. Setters
 * only assign, so changing an item already in a list does not repaint that list.
 */
using System.ComponentModel;
using System.Drawing;

namespace Zalteno.Controls
{
    /// <summary>
    /// ListBoxEx 的项：文本、图片和附加数据（UrlListBox 把 Tag 当作描述显示）。
    /// </summary>
    public class ListBoxExItem
    {
        #region 字段

        private string _text = string.Empty;
        private Image _image;
        private object _tag;

        #endregion

        #region 公共属性

        [DefaultValue("")]
        public string Text
        {
            get { return _text; }
            set { _text = value; }
        }

        [DefaultValue(null)]
        public Image Image
        {
            get { return _image; }
            set { _image = value; }
        }

        [DefaultValue(null)]
        public object Tag
        {
            get { return _tag; }
            set { _tag = value; }
        }

        #endregion

        #region 公共函数

        /// <summary>
        /// The base list box uses ToString for an item's display text, so this returns Text, which
        /// is null if Text was set to null.
        /// </summary>
        public override string ToString()
        {
            return _text;
        }

        #endregion
    }
}
