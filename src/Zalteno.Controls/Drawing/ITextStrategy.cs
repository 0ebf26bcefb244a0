namespace Zalteno.Controls.Drawing
{
    using System;
    using System.Drawing;

    /// <summary>
    /// 文本输出策略。
    /// </summary>
    public interface ITextStrategy
    {
        Boolean MeasureString(Graphics graphics, FontFamily fontFamily, FontStyle fontStyle, Single fontSize,
            String text, Point point, StringFormat textFormat, ref Single destWidth, ref Single destHeight);

        Boolean MeasureString(Graphics graphics, FontFamily fontFamily, FontStyle fontStyle, Single fontSize,
            String text, Rectangle rect, StringFormat textFormat, ref Single destWidth, ref Single destHeight);

        Single ChangeFontSize(Single fontSize);

        Boolean DrawString(Graphics graphics, FontFamily fontFamily, FontStyle fontStyle, Single fontSize,
            String text, Point point, StringFormat textFormat);

        Boolean DrawString(Graphics graphics, FontFamily fontFamily, FontStyle fontStyle, Single fontSize,
            String text, Rectangle rect, StringFormat textFormat);
    }
}
