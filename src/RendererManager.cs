/*
 * Holds the one renderer shared by the whole process and notifies listeners when it is replaced.
 * Reading Renderer creates a ColorRenderer the first time, and assigning a different instance
 * raises RendererChanged.
 */
using System;

namespace Zalteno.Controls
{
    /// <summary>
    /// 全局的主题绘图器管理。
    /// </summary>
    public static class RendererManager
    {
        #region 公共属性

        /// <summary>
        /// 当前的主题绘图器, 未设置时为 <see cref="ColorRenderer"/>.
        /// 设置新的绘图器时引发 <see cref="RendererChanged"/> 事件.
        /// </summary>
        public static RendererBase Renderer
        {
            get
            {
                if (_renderer == null)
                {
                    // Created lazily on the first read, so nothing is built until a renderer is
                    // needed.
                    _renderer = new ColorRenderer();
                }
                return _renderer;
            }
            set
            {
                // Assigning the same instance raises nothing. Assigning null raises the event, and
                // the next read creates a fresh ColorRenderer.
                if (_renderer != value)
                {
                    _renderer = value;
                    OnRendererChanged(EventArgs.Empty);
                }
            }
        }

        #endregion


        #region 公共事件

        /// <summary>
        /// 主题绘图器改变时发生.
        /// </summary>
        public static event EventHandler RendererChanged;

        #endregion


        #region 私有函数

        private static void OnRendererChanged(EventArgs e)
        {
            EventHandler handler = RendererChanged;
            if (handler != null)
            {
                // The sender is null because the class is static.
                handler(null, e);
            }
        }

        #endregion


        static RendererBase _renderer;
    }
}
