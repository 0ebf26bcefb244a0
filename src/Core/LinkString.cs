/*
 * Splits a string containing anchor tags of the form <a href="url">text</a> into ordered
 * LinkStringInfo pieces, plain runs and links alike, each time LinkText changes.
 * CalcLinkStringRect then lays the pieces out left to right and stores each Rect for drawing and
 * hit testing. ToString joins the visible text without the markup. Dispose drops the piece list,
 * so LinkStringInfos returns null afterwards.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace Zalteno.Controls.Core
{
    /// <summary>
    /// 链接字符类
    /// </summary>
    public class LinkString : IDisposable
    {
        /// <summary>
        /// 表示链接字符的正则表达式
        /// </summary>
        private static readonly Regex RegexLinkString
            = new Regex("<a href=\".+?</a>|.+?(?=<a href=\")|(?<=</a>).+|^(?!.*<a href=\").+", RegexOptions.Compiled | RegexOptions.IgnoreCase);

        /// <summary>
        /// 表示超链接的正则表达式
        /// </summary>
        private static readonly Regex RegexLink
            = new Regex("(?<=<a href=\").+(?=\">)|(?<=\">).+(?=</a>)", RegexOptions.Compiled | RegexOptions.IgnoreCase);

        /// <summary>
        /// 定义是否已释放资源
        /// </summary>
        private bool _disposed;

        /// <summary>
        /// 链接的文本
        /// </summary>
        private string _linkText;

        /// <summary>
        /// 链接字符信息
        /// </summary>
        private List<LinkStringInfo> _linkStringInfos;

        /// <summary>
        /// 初始化 LinkString 类的新实例
        /// </summary>
        /// <param name="linkText">链接的文本</param>
        public LinkString(string linkText)
        {
            _linkStringInfos = new List<LinkStringInfo>();
            // The text goes through the setter so it is parsed, which is why the list must be
            // created first. Null or empty text leaves the list empty.
            LinkText = linkText;
        }

        /// <summary>
        /// 得到或设置链接的文本
        /// </summary>
        public string LinkText
        {
            get { return _linkText; }
            set
            {
                // Setting the same text again keeps the existing pieces and their computed Rects.
                if (_linkText != value)
                {
                    _linkText = value;
                    // This check covers the list being null after Dispose.
                    if (_linkStringInfos != null)
                    {
                        _linkStringInfos.Clear();
                    }
                    if (!string.IsNullOrEmpty(_linkText))
                    {
                        GetLinkStringInfos();
                    }
                }
            }
        }

        /// <summary>
        /// 得到链接字符信息
        /// </summary>
        public List<LinkStringInfo> LinkStringInfos
        {
            get { return _linkStringInfos; }
        }

        /// <summary>
        /// 计算链接字符的矩形区域
        /// </summary>
        public void CalcLinkStringRect(Rectangle bounds, Font font)
        {
            // Pieces are placed edge to edge from bounds.Location, each as wide as TextRenderer
            // measures it and as tall as bounds. For example, pieces 30 and 40 pixels wide
            // starting at X 10 land at X 10 and X 40. Nothing is clipped to bounds.Width.
            Point p = bounds.Location;
            Size s;
            foreach (LinkStringInfo info in _linkStringInfos)
            {
                s = TextRenderer.MeasureText(info.Text, font);
                info.Rect = new Rectangle(p.X, p.Y, s.Width, bounds.Height);
                p.X += s.Width;
            }
        }

        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            foreach (LinkStringInfo info in _linkStringInfos)
            {
                sb.Append(info.Text);
            }
            return sb.ToString();
        }

        #region 私有方法

        /// <summary>
        /// 得到所有的链接字符信息
        /// </summary>
        private void GetLinkStringInfos()
        {
            // Each match is, in order, a whole anchor element, the text before an anchor, the text
            // after the last closing tag, or the whole string when it contains no anchor.
            MatchCollection mcLinkString = RegexLinkString.Matches(_linkText);
            MatchCollection mcLink;
            string strLinkString;
            foreach (Match m in mcLinkString)
            {
                strLinkString = m.ToString();
                // Only anchor matches are parsed further. RegexLink yields the href value and then
                // the inner text, and an anchor that does not give exactly two matches is dropped.
                if (strLinkString.StartsWith("<a href=\"", StringComparison.OrdinalIgnoreCase))
                {
                    mcLink = RegexLink.Matches(strLinkString);
                    if (mcLink.Count == 2)
                    {
                        // LinkStringInfo takes the text first and the URL second, hence index 1
                        // before index 0.
                        _linkStringInfos.Add(new LinkStringInfo(mcLink[1].ToString(), mcLink[0].ToString()));
                    }
                }
                else
                {
                    // Plain runs get an empty URL, so their IsLink is false.
                    _linkStringInfos.Add(new LinkStringInfo(strLinkString));
                }
            }
        }

        #endregion

        #region IDisposable 成员

        /// <summary>
        /// 释放资源
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            // Only the first call has any effect. The piece list is released only when disposing
            // is true; with false, only the flag is set.
            if (!_disposed)
            {
                if (disposing)
                {
                    _linkStringInfos = null;
                }
                _disposed = true;
            }
        }

        /// <summary>
        /// 释放资源
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        #endregion
    }

}
