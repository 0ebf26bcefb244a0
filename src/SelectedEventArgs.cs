/*
 * Event data that carries the text of the item just selected, fixed when the event args are
 * constructed and read-only afterwards.
 */
using System;

namespace Zalteno.Controls
{
    /// <summary>
    /// 选中一项时的事件参数。
    /// </summary>
    internal class SelectedEventArgs : EventArgs
    {
        #region 构造函数

        public SelectedEventArgs(string selectedInfo)
        {
            _selectedInfo = selectedInfo;
        }

        #endregion

        #region 公共属性

        /// <summary>
        /// 选中项的文本。
        /// </summary>
        public string SelectedInfo
        {
            get { return _selectedInfo; }
        }

        #endregion

        string _selectedInfo;
    }
}
