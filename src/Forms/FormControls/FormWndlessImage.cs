using System.Drawing;

namespace Zalteno.Controls
{
    /// <summary>
    /// FormWndlessImage 非窗口图片控件。
    /// <para>FormWndlessImage Non-window image control.</para>
    /// </summary>
    public class FormWndlessImage : FormWndlessControl
    {
        #region Public Properties

        /// <summary>
        /// 显示的图片。
        /// <para>The image shown.</para>
        /// </summary>
        public Image Image { get; set; }

        /// <summary>
        /// 是否把透明色绘制为透明。
        /// <para>Whether the transparent colour is drawn transparent.</para>
        /// </summary>
        public bool MakeTransparent { get; set; }

        /// <summary>
        /// 透明色。
        /// <para>Transparent colour.</para>
        /// </summary>
        public Color Transparent { get; set; }

        #endregion Public Properties
    }
}
