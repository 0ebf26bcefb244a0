/*
 * Carries a tab control and the Graphics to draw with for a tab-page rendering event; both are
 * fixed at construction and exposed only through read-only properties.
 */
using System;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;
using Zalteno.Controls.Drawing;

namespace Zalteno.Controls
{
    #region Class TabControlExTabPagesRenderEventArgs
    /// <summary>
    /// TabControlExTabPagesRenderEventArgs
    /// </summary>
    public class TabControlExTabPagesRenderEventArgs : EventArgs
    {
        #region Private Fields

        /// <summary>
        /// Graphics
        /// </summary>
        private Graphics _graphics;
        /// <summary>
        /// TabControlEx
        /// </summary>
        private TabControlEx _tabControl;

        #endregion Private Fields

        #region Public Constructors

        /// <summary>
        /// 初始化TabControlExTabPagesRenderEventArgs类的新实例。
        /// </summary>
        /// <param name="tabControl">TabControlEx TabControlEx</param>
        /// <param name="graphics">Graphics Graphics</param>
        public TabControlExTabPagesRenderEventArgs(TabControlEx tabControl, Graphics graphics)
        {
            // No null check is made, so a null argument is stored as given and later returned
            // unchanged by the matching property.
            _tabControl = tabControl;
            _graphics = graphics;
        }
        #endregion Public Constructors

        #region Public Properties

        /// <summary>
        /// 获取绘图对象。
        /// <para>Gets the Graphics.</para>
        /// </summary>
        public Graphics Graphics
        {
            // Returns the same Graphics object passed in, so drawing through it lands on the
            // caller's surface; this class never disposes it.
            get { return _graphics; }
        }

        /// <summary>
        /// 获取TabControlEx。
        /// <para>Gets the TabControlEx.</para>
        /// </summary>
        public TabControlEx TabControl
        {
            // Hands back the control given to the constructor; nothing here can replace it
            // afterwards.
            get { return _tabControl; }
        }
        #endregion Public Properties
    }
    #endregion Class TabControlExTabPagesRenderEventArgs 
}
