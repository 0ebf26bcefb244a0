using System.Drawing;
using Zalteno.Controls.ColorManager;

namespace Zalteno.Controls
{
    /// <summary>
    /// 主题颜色表：全部颜色都由一个基色（的色调与饱和度）推出。
    /// </summary>
    public class DefaultColorTable
    {
        #region 构造函数

        /// <summary>
        /// 用默认基色（蓝色）初始化 DefaultColorTable 类的新实例.
        /// </summary>
        public DefaultColorTable()
            : this(Color.FromArgb(51, 153, 255))
        {
        }

        /// <summary>
        /// 用基色初始化 DefaultColorTable 类的新实例.
        /// </summary>
        /// <param name="baseColor">基色.</param>
        public DefaultColorTable(Color baseColor)
        {
            // Only the hue and saturation of the base color are kept and its luminance is dropped,
            // so two base colors that differ only in lightness give the same table. These fields
            // must be set before any FromBase call below, because FromBase reads them.
            HSLColor hsl = new HSLColor(baseColor);
            _hue = hsl.Hue;
            _saturation = hsl.Saturation;

            // Each entry keeps the base hue, scales the base saturation by the first argument and
            // uses the second as its luminance. With a base saturation of 0.8, FromBase(0.5, 0.95)
            // gives saturation 0.4 at luminance 0.95. Every scale here is at most 0.9, so no entry
            // is more saturated than the base.
            _back = FromBase(0.55, 0.80);
            _backNormal = FromBase(0.5, 0.95);
            _backHover = FromBase(0.8, 0.76);
            _backPressed = FromBase(0.75, 0.45);
            _base = FromBase(0.6, 0.86);
            _border = FromBase(0.6, 0.42);
            // Alpha 160 of 255 leaves this inner border partly transparent over what lies beneath
            // it.
            _innerBorder = Color.FromArgb(160, FromBase(0.3, 0.98));
            _fore = FromBase(0.4, 0.12);
            _selectedFore = FromBase(0.9, 0.18);
            _linkText = FromBase(0.9, 0.28);
            _captionActive = FromBase(0.7, 0.62);
            _captionText = FromBase(0.5, 0.12);
            _formBorder = FromBase(0.5, 0.30);
            // Alpha 180 of 255 makes this a little less transparent than InnerBorder.
            _formInnerBorder = Color.FromArgb(180, FromBase(0.5, 0.97));
            _boxButtonBorder = FromBase(0.6, 0.28);
            _controlBoxHover = FromBase(0.8, 0.60);
            _controlBoxPressed = FromBase(0.8, 0.45);
            // The close-box colors use a fixed hue and saturation instead of the base ones, so
            // they stay the same whatever base color is given. Pressed differs from hover only by
            // its lower luminance.
            _controlCloseBoxHover = new HSLColor(2, 0.75, 0.50).Color;
            _controlCloseBoxPressed = new HSLColor(2, 0.75, 0.38).Color;
            _dropDownImageBack = FromBase(0.55, 0.90);
            _separator = FromBase(0.4, 0.62);
            _separatorShadow = FromBase(0.3, 0.97);
            _toolStripSeparator = FromBase(0.5, 0.72);
            _toolStripSeparatorShadow = FromBase(0.3, 0.98);
        }

        #endregion


        #region 公共属性

        /// <summary>
        /// 窗体背景色.
        /// </summary>
        public Color Back
        {
            get { return _back; }
        }

        /// <summary>
        /// 鼠标移上去时的背景色.
        /// </summary>
        public Color BackHover
        {
            get { return _backHover; }
        }

        /// <summary>
        /// 下拉菜单与对话框等的浅背景色.
        /// </summary>
        public Color BackNormal
        {
            get { return _backNormal; }
        }

        /// <summary>
        /// 鼠标按下时的背景色.
        /// </summary>
        public Color BackPressed
        {
            get { return _backPressed; }
        }

        /// <summary>
        /// 工具栏与控件的基础背景色.
        /// </summary>
        public Color Base
        {
            get { return _base; }
        }

        /// <summary>
        /// 边线颜色.
        /// </summary>
        public Color Border
        {
            get { return _border; }
        }

        /// <summary>
        /// 标题栏按钮图标的边线颜色.
        /// </summary>
        public Color BoxButtonBorder
        {
            get { return _boxButtonBorder; }
        }

        /// <summary>
        /// 活动标题栏颜色.
        /// </summary>
        public virtual Color CaptionActive
        {
            // Virtual so a derived table can supply its own caption color; no other property here
            // can be replaced this way.
            get { return _captionActive; }
        }

        /// <summary>
        /// 标题栏文字颜色.
        /// </summary>
        public Color CaptionText
        {
            get { return _captionText; }
        }

        /// <summary>
        /// 标题栏按钮鼠标移上去时的颜色.
        /// </summary>
        public Color ControlBoxHover
        {
            get { return _controlBoxHover; }
        }

        /// <summary>
        /// 标题栏按钮按下时的颜色.
        /// </summary>
        public Color ControlBoxPressed
        {
            get { return _controlBoxPressed; }
        }

        /// <summary>
        /// 关闭按钮鼠标移上去时的颜色（红色）.
        /// </summary>
        public Color ControlCloseBoxHover
        {
            get { return _controlCloseBoxHover; }
        }

        /// <summary>
        /// 关闭按钮按下时的颜色（深红色）.
        /// </summary>
        public Color ControlCloseBoxPressed
        {
            get { return _controlCloseBoxPressed; }
        }

        /// <summary>
        /// 下拉菜单图片边栏的背景色.
        /// </summary>
        public Color DropDownImageBack
        {
            get { return _dropDownImageBack; }
        }

        /// <summary>
        /// 文字颜色.
        /// </summary>
        public Color Fore
        {
            get { return _fore; }
        }

        /// <summary>
        /// 窗体与下拉菜单的外边线颜色.
        /// </summary>
        public Color FormBorder
        {
            get { return _formBorder; }
        }

        /// <summary>
        /// 窗体与下拉菜单的内边线颜色（半透明）.
        /// </summary>
        public Color FormInnerBorder
        {
            get { return _formInnerBorder; }
        }

        /// <summary>
        /// 控件的内边线颜色（半透明）.
        /// </summary>
        public Color InnerBorder
        {
            get { return _innerBorder; }
        }

        /// <summary>
        /// 链接文字颜色.
        /// </summary>
        public Color LinkText
        {
            get { return _linkText; }
        }

        /// <summary>
        /// 选中项的文字颜色.
        /// </summary>
        public Color SelectedFore
        {
            get { return _selectedFore; }
        }

        /// <summary>
        /// 分隔线颜色.
        /// </summary>
        public Color Separator
        {
            get { return _separator; }
        }

        /// <summary>
        /// 分隔线阴影颜色.
        /// </summary>
        public Color SeparatorShadow
        {
            get { return _separatorShadow; }
        }

        /// <summary>
        /// 下拉菜单分隔线颜色.
        /// </summary>
        public Color ToolStripSeparator
        {
            get { return _toolStripSeparator; }
        }

        /// <summary>
        /// 下拉菜单分隔线阴影颜色.
        /// </summary>
        public Color ToolStripSeparatorShadow
        {
            get { return _toolStripSeparatorShadow; }
        }

        #endregion


        #region 私有函数

        /// <summary>
        /// 基色的色调, 按比例缩放的饱和度与给定的亮度.
        /// </summary>
        private Color FromBase(double saturationScale, double luminance)
        {
            // The saturation is scaled, not replaced, so a base saturation of 0 stays 0 for every
            // entry whatever the scale.
            return new HSLColor(_hue, _saturation * saturationScale, luminance).Color;
        }

        #endregion


        /// <summary>
        /// These fields are written only in the constructor, so the table does not change after it
        /// is built.
        /// </summary>
        double _hue;
        double _saturation;
        Color _back;
        Color _backHover;
        Color _backNormal;
        Color _backPressed;
        Color _base;
        Color _border;
        Color _boxButtonBorder;
        Color _captionActive;
        Color _captionText;
        Color _controlBoxHover;
        Color _controlBoxPressed;
        Color _controlCloseBoxHover;
        Color _controlCloseBoxPressed;
        Color _dropDownImageBack;
        Color _fore;
        Color _formBorder;
        Color _formInnerBorder;
        Color _innerBorder;
        Color _linkText;
        Color _selectedFore;
        Color _separator;
        Color _separatorShadow;
        Color _toolStripSeparator;
        Color _toolStripSeparatorShadow;
    }
}
