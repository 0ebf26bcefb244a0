using System;

namespace Zalteno.Controls
{
    /// <summary>
    /// SkinStyleChanged 事件的数据
    /// </summary>
    public class SkinStyleChangedEventArgs : EventArgs
    {
        private SkinStyle _style; //皮肤样式

        /// <summary>
        /// 初始化 SkinStyleChangedEventArgs 类的新实例
        /// </summary>
        public SkinStyleChangedEventArgs(SkinStyle style)
        {
            // Fixed at construction; Style has no setter, so handlers can only read it.
            _style = style;
        }

        /// <summary>
        /// 得到皮肤样式
        /// </summary>
        public SkinStyle Style
        {
            get { return _style; }
        }
    }
}
