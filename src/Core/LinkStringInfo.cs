using System.Drawing;

namespace Zalteno.Controls.Core
{
    /// <summary>
    /// 链接字符信息类
    /// </summary>
    public class LinkStringInfo
    {
        private string _text;
        private string _url;
        private bool _isLink;

        //用于存储HitTest用的矩形与状态信息
        private Rectangle _rect;
        private ControlState _state;

        /// <summary>
        /// 初始化 LinkStringInfo 类的新实例
        /// </summary>
        public LinkStringInfo()
        { }

        /// <summary>
        /// 初始化 LinkStringInfo 类的新实例
        /// </summary>
        /// <param name="text">文本</param>
        public LinkStringInfo(string text)
            : this(text, "")
        { }

        /// <summary>
        /// 初始化 LinkStringInfo 类的新实例
        /// </summary>
        /// <param name="text">文本</param>
        /// <param name="url">URL</param>
        public LinkStringInfo(string text, string url)
        {
            _text = text;
            _url = url;
            // A null or empty url marks plain text, so the single-argument constructor always
            // gives a non-link.
            _isLink = !string.IsNullOrEmpty(_url);
        }

        /// <summary>
        /// 得到或设置文本
        /// </summary>
        public string Text
        {
            get { return _text; }
            set { _text = value; }
        }

        /// <summary>
        /// 得到或设置URL
        /// </summary>
        public string Url
        {
            get { return _url; }
            // Recomputed on every set so IsLink always matches Url; assigning null or an empty
            // string turns the entry back into plain text.
            set { _url = value; _isLink = !string.IsNullOrEmpty(_url); }
        }

        /// <summary>
        /// 得到表示是否为链接文本
        /// </summary>
        public bool IsLink
        {
            // Read-only; only the constructor and the Url setter change it.
            get { return _isLink; }
        }

        /// <summary>
        /// 得到或设置矩形
        /// </summary>
        public Rectangle Rect
        {
            // Rectangle.Empty until assigned; this class never updates it.
            get { return _rect; }
            set { _rect = value; }
        }

        /// <summary>
        /// 得到或设置状态
        /// </summary>
        public ControlState State
        {
            get { return _state; }
            set { _state = value; }
        }
    }
}
