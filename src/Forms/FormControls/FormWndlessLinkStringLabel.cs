using System.Drawing;
using Zalteno.Controls.Core;

namespace Zalteno.Controls
{
    /// <summary>
    /// FormWndlessLinkStringLabel 非窗口链接字符标签，文字中可含 &lt;a href="url"&gt;text&lt;/a&gt; 链接。
    /// <para>FormWndlessLinkStringLabel Non-window label whose text may hold &lt;a href="url"&gt;text&lt;/a&gt; links.</para>
    /// </summary>
    internal class FormWndlessLinkStringLabel : FormWndlessLabel
    {
        #region Private Fields

        /// <summary>
        /// 链接的字体。
        /// <para>Link font.</para>
        /// </summary>
        private Font _linkFont = new Font("宋体", 9.0f, FontStyle.Underline);

        /// <summary>
        /// 链接字符。
        /// <para>Link string.</para>
        /// </summary>
        private LinkString _linkString = new LinkString(string.Empty);

        #endregion Private Fields

        #region Public Properties

        /// <summary>
        /// 链接的字体。
        /// <para>Link font.</para>
        /// </summary>
        public Font LinkFont
        {
            get { return _linkFont; }
        }

        /// <summary>
        /// 链接字符，用 LinkString.LinkText 设置文字。
        /// <para>Link string; its text is set through LinkString.LinkText.</para>
        /// </summary>
        public LinkString LinkString
        {
            get { return _linkString; }
        }

        #endregion Public Properties
    }
}
