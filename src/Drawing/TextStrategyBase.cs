namespace Zalteno.Controls.Drawing
{
    using System;
    using System.Drawing;
    using System.Drawing.Drawing2D;

    /// <summary>
    /// 文本输出策略基类。
    /// </summary>
    public abstract class TextStrategyBase : ITextStrategy
    {
        /// <summary>
        /// 线条粗细，单位为像素。
        /// </summary>
        protected Int32 _thickness;

        /// <summary>
        /// 初始化 <see cref="TextStrategyBase"/> 类的新实例。
        /// </summary>
        /// <param name="thickness">线条粗细，单位为像素。</param>
        protected TextStrategyBase(Int32 thickness)
        {
            // Stored as given, with no range check. The measuring code converts it to pixels and
            // adds it to both dimensions.
            _thickness = thickness;
        }
        
        /// <summary>
        /// 计算最终输出的文本的边界矩形的大小。
        /// </summary>
        /// <param name="graphics">Graphics 对象。</param>
        /// <param name="fontFamily">字体系列。</param>
        /// <param name="fontStyle">字体样式。</param>
        /// <param name="fontSize">字体大小，单位为 Point。</param>
        /// <param name="text">要输出到的文本。</param>
        /// <param name="point">文本输出的起始点坐标。</param>
        /// <param name="textFormat"><see cref="StringFormat"/> 对象。</param>
        /// <param name="destWidth">边界矩形的宽度。</param>
        /// <param name="destHeight">边界矩形的高度。</param>
        /// <returns>一个布尔值，表示值是否计算成功。</returns>
        public virtual Boolean MeasureString(Graphics graphics, FontFamily fontFamily, FontStyle fontStyle, Single fontSize,
            String text, Point point, StringFormat textFormat, ref Single destWidth, ref Single destHeight)
        {
            // The path exists only to be measured, and it is disposed when this block exits.
            using (GraphicsPath path = new GraphicsPath())
            {
                // AddString takes the style as an int, hence the cast. The size goes through
                // ChangeFontSize, so overriding that changes both measuring and any drawing that
                // uses it.
                path.AddString(text, fontFamily, (Int32)fontStyle, ChangeFontSize(fontSize), point, textFormat);
                
                // The start point seeds the ref outputs before they are handed to the path
                // measurement.
                destWidth = point.X;
                destHeight = point.Y;

                return MeasureString(graphics, path, ref destWidth, ref destHeight);
            }
        }

        /// <summary>
        /// 计算最终输出的文本的边界矩形的大小。
        /// </summary>
        /// <param name="graphics">Graphics 对象。</param>
        /// <param name="fontFamily">字体系列。</param>
        /// <param name="fontStyle">字体样式。</param>
        /// <param name="fontSize">字体大小，单位为 Point。</param>
        /// <param name="text">要输出到的文本。</param>
        /// <param name="rect">文本输出的区域。</param>
        /// <param name="textFormat"><see cref="StringFormat"/> 对象。</param>
        /// <param name="destWidth">边界矩形的宽度。</param>
        /// <param name="destHeight">边界矩形的高度。</param>
        /// <returns>一个布尔值，表示值是否计算成功。</returns>
        public virtual Boolean MeasureString(Graphics graphics, FontFamily fontFamily, FontStyle fontStyle, Single fontSize,
            String text, Rectangle rect, StringFormat textFormat, ref Single destWidth, ref Single destHeight)
        {
            using (GraphicsPath path = new GraphicsPath())
            {
                // Same as the point overload, but the layout rectangle lets the StringFormat wrap
                // and align inside it.
                path.AddString(text, fontFamily, (Int32)fontStyle, ChangeFontSize(fontSize), rect, textFormat);

                // Seeds the outputs with the rectangle's origin, not its size.
                destWidth = rect.X;
                destHeight = rect.Y;

                return MeasureString(graphics, path, ref destWidth, ref destHeight);
            }
        }

        /// <summary>
        /// 字体缩放处理。
        /// </summary>
        /// <param name="fontSize">字体大小。</param>
        /// <returns>处理后的值。</returns>
        public virtual Single ChangeFontSize(Single fontSize)
        {
            // A fixed scale, e.g. 10 gives 12.6. Overridable per strategy.
            return fontSize * 1.26f;
        }

        /// <summary>
        /// 计算最终输出的文本的边界矩形的大小。
        /// </summary>
        /// <param name="graphics">Graphics 对象。</param>
        /// <param name="path">图形路径。</param>
        /// <param name="destWidth">边界矩形的宽度。</param>
        /// <param name="destHeight">边界矩形的高度。</param>
        /// <returns>一个布尔值，表示值是否计算成功。</returns>
        protected Boolean MeasureString(Graphics graphics, GraphicsPath path, ref Single destWidth, ref Single destHeight)
        {
            // Either helper can fail. When this returns false the ref outputs may already have
            // been overwritten, so callers must check the result before using them.
            Boolean result = GraphicsPathHelper.MeasureGraphicsPath(graphics, path,
                ref destWidth, ref destHeight);
            if (!result) { return false; }

            Single thicknessInPixels = 0.0f;
            Single unused = 0.0f;
            // Only the first converted value is used. The second output is a throwaway.
            result = GraphicsPathHelper.ConvertToPixels(graphics, _thickness, 0.0f,
                ref thicknessInPixels, ref unused);
            if (!result) { return false; }

            // The stroke thickness is added once, not once per side. For example, a path measuring
            // 100 x 20 with 2 pixels of thickness gives 102 x 22.
            destWidth = destWidth + thicknessInPixels;
            destHeight = destHeight + thicknessInPixels;

            return true;
        }

        /// <summary>        
        /// 在给定绘图图面上显示字符串。
        /// </summary>
        /// <param name="graphics">Graphics 对象。</param>
        /// <param name="fontFamily">字体系列。</param>
        /// <param name="fontStyle">字体样式。</param>
        /// <param name="fontSize">字体大小，单位为 Point。</param>
        /// <param name="text">要输出到的文本。</param>
        /// <param name="point">文本输出的起始点坐标。</param>
        /// <param name="textFormat"><see cref="StringFormat"/> 对象。</param>
        /// <returns>一个布尔值，表示值是否绘制成功。</returns>
        public abstract Boolean DrawString(Graphics graphics, FontFamily fontFamily, FontStyle fontStyle, Single fontSize,
            String text, Point point, StringFormat textFormat);

        /// <summary>        
        /// 在给定绘图图面上显示字符串。
        /// </summary>
        /// <param name="graphics">Graphics 对象。</param>
        /// <param name="fontFamily">字体系列。</param>
        /// <param name="fontStyle">字体样式。</param>
        /// <param name="fontSize">字体大小，单位为 Point。</param>
        /// <param name="text">要输出到的文本。</param>
        /// <param name="rect">文本输出的矩形区域。</param>
        /// <param name="textFormat"><see cref="StringFormat"/> 对象。</param>
        /// <returns>一个布尔值，表示值是否绘制成功。</returns>
        public abstract Boolean DrawString(Graphics graphics, FontFamily fontFamily, FontStyle fontStyle, Single fontSize,
            String text, Rectangle rect, StringFormat textFormat);
    }
}
