using System;
using System.Drawing;
using Zalteno.Controls.ColorManager;

namespace Zalteno.Controls
{
    /// <summary>
    /// 样式2的主题颜色表：青色基色，带渐变的高标题栏与底部栏颜色。
    /// </summary>
    public class Style2ColorTable : DefaultColorTable
    {
        #region 构造函数

        /// <summary>
        /// 初始化 Style2ColorTable 类的新实例.
        /// </summary>
        public Style2ColorTable()
            : this(Color.FromArgb(0, 150, 160))
        {
        }

        /// <summary>
        /// 初始化 Style2ColorTable 类的新实例.
        /// </summary>
        /// <param name="baseColor">基础颜色.</param>
        public Style2ColorTable(Color baseColor)
            : base(baseColor)
        {
            // This starts from the derived Base color, not from baseColor, so its saturation is
            // already 0.6 times the base saturation. Base is filled because the base constructor
            // has run by now.
            HSLColor hsl = new HSLColor(Base);
            double saturation = hsl.Saturation;

            // Raised by 40% and capped at 1, so a saturation of 0.5 becomes 0.7.
            hsl.Saturation = Math.Min(1, saturation * 1.4);
            hsl.Luminance = 0.42;
            _captionActive = hsl.Color;

            // The same HSLColor is reused, so its saturation is put back here. The remaining
            // colors then differ only in luminance.
            hsl.Saturation = saturation;
            hsl.Luminance = 0.80;
            _captionActiveMiddle = hsl.Color;

            hsl.Luminance = 0.70;
            _captionActiveEnd = hsl.Color;

            hsl.Luminance = 0.74;
            _formBottom = hsl.Color;
        }

        #endregion


        #region 公共属性

        /// <summary>
        /// 活动标题栏渐变的开始颜色.
        /// </summary>
        public override Color CaptionActive
        {
            get { return _captionActive; }
        }

        /// <summary>
        /// 活动标题栏渐变的中间颜色.
        /// </summary>
        public Color CaprtionActiveMiddle
        {
            get { return _captionActiveMiddle; }
        }

        /// <summary>
        /// 活动标题栏渐变的结束颜色.
        /// </summary>
        public Color CaptionActiveEnd
        {
            get { return _captionActiveEnd; }
        }

        /// <summary>
        /// 窗体底部栏颜色.
        /// </summary>
        public Color FormBottom
        {
            get { return _formBottom; }
        }

        #endregion


        /// <summary>
        /// These are separate from the base table's private fields. Its caption color is still
        /// computed but is hidden by the override.
        /// </summary>
        Color _captionActive;
        Color _captionActiveMiddle;
        Color _captionActiveEnd;
        Color _formBottom;
    }
}
