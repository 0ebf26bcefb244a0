using System;
using System.Windows.Forms;
using System.Drawing;

namespace Zalteno.Controls
{
    /// <summary>
    /// 非窗口控件绘制事件参数
    /// <para>Window control, a non-mapping event parameters</para>
    /// </summary>
   public class FormWndlessControlRenderEventArgs : PaintEventArgs
    {
        #region Private Fields

        /// <summary>
        /// 非窗口对象
        /// <para>Non-window object</para>
        /// </summary>
        private FormWndlessControl _wndlessControl;
        #endregion Private Fields

        #region Public Constructors

        /// <summary>
        /// 初始化非窗口控件绘制事件参数类的新实例
        /// <para>Window Controls new instance of the Event Parameter Class Drawing in non-window</para>
        /// </summary>
        /// <param name="wndlessControl">非窗口控件 </param>
        /// <param name="graphics">System.Drawing.Graphics</param>
        /// <param name="clipRect">System.Drawing.Rectangle</param>
        public FormWndlessControlRenderEventArgs(FormWndlessControl wndlessControl, Graphics graphics, Rectangle clipRect):base(graphics,clipRect)
        {
            // FormWndlessControl.OnPaint passes the control's Rectangle as the clip, so
            // ClipRectangle holds the control bounds rather than the invalidated region.
            _wndlessControl = wndlessControl;
        }
        #endregion Public Constructors

        #region Public Properties

        /// <summary>
        /// 非窗口对象
        /// <para>Non-window object</para>
        /// </summary>
        public FormWndlessControl WndlessControl
        {
            get { return _wndlessControl; }
            set { _wndlessControl = value; }
        }

        #endregion Public Properties

        #region Protected Methods

        /// <summary>
        /// 释放非托管资源
        /// <para>Free unmanaged resources</para>
        /// </summary>
        /// <param name="disposing">System.Boolean</param>
        protected override void Dispose(bool disposing)
        {
            // Disposal only drops the control reference. The control itself is not disposed, since
            // the caller still owns it. The base runs last.
            if (disposing)
            {
                _wndlessControl = null;
            }
            base.Dispose(disposing);
        }
        #endregion Protected Methods
    }
}
