/*
 * Paints a second color theme on top of ColorRenderer. Every constructor hands a Style2ColorTable
 * to the base class, and the Style2ColorTable property reads that table back for the members that
 * need its extra caption and bottom colors. ToolStrip buttons get a rounded, vertically graded
 * background through DrawButtonBackground. Skin forms get a solid body with a graded caption band,
 * and non-dialog forms also get a fixed bottom strip. Windowless controls are dispatched by
 * runtime type name to image, text, link or caption-box painters, and panels get layered
 * horizontal, vertical and right-edge gradients, mostly drawn inside SmoothingModeGraphics scopes.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Zalteno.Controls.Drawing;
using Zalteno.Controls.Core;

namespace Zalteno.Controls
{
    /// <summary>
    /// 扩展的样式2主题颜色呈现渲染器
    /// </summary>
    public class ColorStyle2Renderer : ColorRenderer
    {
        /// <summary>
        /// 初始化 <see cref="ColorStyle2Renderer"/> 类的新实例
        /// </summary>
        public ColorStyle2Renderer()
            : base(new Style2ColorTable())
        {
        }

        /// <summary>
        /// 初始化 <see cref="ColorStyle2Renderer"/> 类的新实例
        /// </summary>
        /// <param name="colorTable">用于设置窗体的主题颜色</param>
        public ColorStyle2Renderer(Style2ColorTable colorTable)
            : base(colorTable)
        {

        }

        /// <summary>
        /// 初始化 <see cref="ColorStyle2Renderer"/> 类的新实例
        /// </summary>
        /// <param name="baseColor">基础颜色，用于设置主题的色彩变化</param>
        public ColorStyle2Renderer(Color baseColor)
            : base(new Style2ColorTable(baseColor))
        {
        }

        /// <summary>
        ///得到扩展的Color2主题呈现颜色表，主要用于主题颜色色彩变化的信息存储
        /// </summary>
        public Style2ColorTable Style2ColorTable
        {
            // The as cast yields null if ColorTable holds a table that is not a Style2ColorTable.
            // OnRenderSkinForm and OnRenderPanelBackground read all their theme colors through
            // this value.
            get { return ColorTable as Style2ColorTable; }
        }

        #region ToolStrip相关

        /// <summary>
        /// 当需要按钮样式背景呈现时发生
        /// </summary>
        /// <param name="e">包含呈现所需的事件数据</param>
        protected override void OnRenderButtonBackground(ToolStripItemRenderEventArgs e)
        {
            ToolStrip toolStrip = e.ToolStrip;
            // Items that are not ToolStripButton leave button null, so the method paints nothing
            // for them.
            ToolStripButton button = e.Item as ToolStripButton;
            Graphics graphics = e.Graphics;

            if (button != null)
            {
                // The rectangle starts at 0,0 with the button's size because painting happens in
                // the item's own coordinates, not at its position on the strip.
                Rectangle rect = new Rectangle(Point.Empty, button.Size);
                
                #region //按钮默认呈现样式控制

                //ToolStrip 的方位
                Orientation orientation = toolStrip.Orientation;

                #endregion

                //背景呈现控制
                using (new SmoothingModeGraphics(graphics))
                {
                    //背景绘制
                    if (button.BackgroundImage != null)
                    {
                        // A selected button confines its background image to ContentRectangle and
                        // leaves the rim for the highlight drawn below. An unselected button lets
                        // the image span the whole button.
                        Rectangle rectButtonImage = button.Selected ? button.ContentRectangle : rect;
                        ControlPaintEx.DrawBackgroundImage(graphics, button.BackgroundImage, ColorTable.BackNormal,
                            button.BackgroundImageLayout, rect, rectButtonImage);
                    }

                    //绘制按钮背景
                    if (button.CheckState == CheckState.Unchecked)
                    {
                        // Unchecked buttons paint no fill while idle, so the strip background
                        // shows through. Only hover and press produce a fill.
                        if (button.Selected)
                        {
                            Color backColor = ColorTable.BackHover;
                            //按下
                            if (button.Pressed)
                            {
                                // Pressed is only tested while Selected is true. An unchecked
                                // button that is pressed but no longer selected therefore paints
                                // nothing.
                                backColor = ColorTable.BackPressed;
                            }

                            //绘制背景
                            DrawButtonBackground(
                                graphics, rect, backColor, ColorTable.Border, ColorTable.InnerBorder);
                        }
                    }
                    else
                    {
                        // Checked and indeterminate buttons always get a fill, starting from Base
                        // when idle. Later assignments win, so pressed beats hover, which beats
                        // idle.
                        Color backColor = ColorTable.Base;
                        //选择
                        if (button.Selected)
                        {
                            backColor = ColorTable.BackHover;
                        }

                        //按下的颜色变化
                        if (button.Pressed)
                        {
                            backColor = ColorTable.BackPressed;
                        }

                        //绘制背景
                        DrawButtonBackground(
                            graphics, rect, backColor, ColorTable.Border, ColorTable.InnerBorder);
                    }
                }
            }
        }

        /// <summary>
        /// 对按钮的背景进行呈现
        /// </summary>
        protected void DrawButtonBackground(Graphics g, Rectangle bounds,
            Color backColor, Color borderColor, Color innerBorderColor)
        {
            // The gradient runs top to bottom from white to backColor. With the blend below, the
            // top is already 20% of the way to backColor, the middle is 60%, and the bottom is
            // fully backColor.
            using (LinearGradientBrush brush = new LinearGradientBrush(
                      bounds, Color.White, backColor, LinearGradientMode.Vertical))
            {
                #region 线性渐变画刷的Blend

                Blend blend = new Blend();
                blend.Positions = new float[] { 0.0F, 0.5F, 1.0F };
                blend.Factors = new float[] { .2F, .6F, 1.0F };
                brush.Blend = blend;

                #endregion

                //内部画刷的填充
                using (GraphicsPath path = GraphicsPathHelper.CreatePath(bounds, 8, RoundStyle.All, true))
                {
                    // The fill and the outer border share one path with corner size 8 and
                    // correction on. This keeps the right and bottom strokes inside bounds instead
                    // of being clipped.
                    g.FillPath(brush, path);

                    //外边框画笔
                    using (Pen pen = new Pen(borderColor))
                    {
                        g.DrawPath(pen, path);
                    }
                }

                //内边框的呈现
                bounds.Inflate(-1, -1);
                //绘制内部边框
                using (GraphicsPath path = GraphicsPathHelper.CreatePath(bounds, 8, RoundStyle.All, true))
                {
                    //内边框画笔
                    using (Pen pen = new Pen(innerBorderColor))
                    {
                        // Rectangle is a struct, so Inflate(-1, -1) shrinks only the local copy.
                        // The inner border sits one pixel inside the outer one on every side; for
                        // example, 0,0,24,22 becomes 1,1,22,20.
                        g.DrawPath(pen, path);
                    }
                }
            }
        }

        #endregion

        #region SkinForm相关

        #region 背景呈现

        /// <summary>
        /// Dialog forms get a caption band as tall as CaptionHeight over a BackNormal body. Other
        /// skin forms get a fixed 90-pixel caption band and a 28-pixel bottom strip over a Back
        /// body. In both branches the size grip and the border are drawn after the fills, so the
        /// fills cannot cover them.
        /// </summary>
        protected override void OnRenderSkinForm(SkinFormRenderEventArgs e)
        {
            Graphics g = e.Graphics;
            Rectangle rect = e.ClipRectangle;
            // titleRect and bottomRect start as copies of the clip rectangle. Each branch trims
            // only their height or top, so both always span the full clip width.
            Rectangle titleRect = rect;
            Rectangle bottomRect = rect;
            SkinForm skinForm = e.SkinForm;
            // Read once into a local, because the property performs a type cast on every access.
            Style2ColorTable colorTable = Style2ColorTable;

            //背景呈现
            if (skinForm is DialogSkinForm)
            {
                #region DialogSkinForm的背景呈现

                titleRect.Height = skinForm.CaptionHeight;

                using (new SmoothingModeGraphics(g))
                {
                    //背景绘制
                    using (Brush brush = new SolidBrush(colorTable.BackNormal))
                    {
                        g.FillRectangle(brush, rect);
                    }

                    //上面的填充
                    using (LinearGradientBrush brush = new LinearGradientBrush(
                      titleRect, colorTable.CaptionActive, Color.White, LinearGradientMode.Vertical))
                    {
                        #region 线性渐变画刷的Blend

                        // The gradient runs from CaptionActive to white. Factors 0.6, 0.2 and 0.3
                        // mean the top is 60% white, the middle is closest to CaptionActive, and
                        // the bottom is 30% white.
                        Blend blend = new Blend();
                        blend.Positions = new float[] { 0.0F, 0.5F, 1.0F };
                        blend.Factors = new float[] { .6F, .2F, 0.3F };
                        brush.Blend = blend;

                        #endregion

                        g.FillRectangle(brush, titleRect);
                    }

                    #region 窗体引用大小控制器的呈现

                    //大小控制器呈现
                    if (skinForm.SizeGripStyle != SizeGripStyle.Hide)
                    {
                        // The grip is drawn after all fills and before the border.
                        DrawSizeGrip(g, skinForm, rect);
                    }

                    #endregion

                    //窗体边框呈现
                    DrawSkinFormBorder(g, rect, skinForm.RoundStyle, skinForm.Radius);

                    //标题栏下面的一根线
                    using (Pen pen = new Pen(colorTable.FormInnerBorder))
                    {
                        // Two one-pixel lines on the caption's last two rows form a separator:
                        // FormInnerBorder above and FormBorder on the bottom row. Both run from
                        // X+1 to Right-2, so the outer border's left and right pixels stay
                        // untouched.
                        g.DrawLine(pen, titleRect.X + 1, titleRect.Bottom - 2, titleRect.Right - 2, titleRect.Bottom - 2);
                        pen.Color = colorTable.FormBorder;
                        g.DrawLine(pen, titleRect.X + 1, titleRect.Bottom - 1, titleRect.Right - 2, titleRect.Bottom - 1);
                    }
                }

                #endregion
            }
            else
            {
                #region SkinForm的背景呈现

                // Non-dialog forms ignore CaptionHeight. For example, a clip of 0,0,600,400 gives
                // titleRect 0,0,600,90 and bottomRect 0,372,600,28.
                titleRect.Height = 90;
                bottomRect.Y = rect.Bottom - 28;
                bottomRect.Height = 28;

                using (new SmoothingModeGraphics(g))
                {
                    //背景绘制
                    using (Brush brush = new SolidBrush(colorTable.Back))
                    {
                        g.FillRectangle(brush, rect);
                    }

                    //下面的填充
                    using (Brush brush = new SolidBrush(colorTable.FormBottom))
                    {
                        // The bottom strip is filled before the caption. On a form shorter than
                        // 118 pixels (90 + 28), the caption gradient is painted over part of it.
                        g.FillRectangle(brush, bottomRect);
                    }

                    //上面的填充
                    using (LinearGradientBrush brush = new LinearGradientBrush(
                        titleRect, colorTable.Back, Color.White, LinearGradientMode.Vertical))
                    {
                        #region 线性渐变画刷的ColorBlend

                        // InterpolationColors replaces the two constructor colors. CaptionActive
                        // runs to the middle color over 93% of the band height, and the last 7%
                        // shifts to CaptionActiveEnd; in a 90-pixel band that final step is about
                        // 6 pixels.
                        brush.InterpolationColors = new ColorBlend
                        {
                            Colors = new[]{
                                colorTable.CaptionActive,
                                colorTable.CaprtionActiveMiddle,
                                colorTable.CaptionActiveEnd},
                            Positions = new float[] { 0.0F, 0.93F, 1.00F }
                        };

                        #endregion

                        g.FillRectangle(brush, titleRect);
                    }

                    #region 窗体引用大小控制器的呈现

                    //大小控制器呈现
                    if (skinForm.SizeGripStyle != SizeGripStyle.Hide)
                    {
                        DrawSizeGrip(g, skinForm, rect);
                    }

                    #endregion

                    //窗体边框呈现
                    DrawSkinFormBorder(g, rect, skinForm.RoundStyle, skinForm.Radius);

                    //底部边框呈现
                    using (Pen pen = new Pen(colorTable.FormBorder))
                    {
                        // The bottom strip's top row gets a FormBorder line and the row below it
                        // gets an InnerBorder line. Both are inset by one pixel at the left and
                        // two at the right.
                        g.DrawLine(pen, bottomRect.X + 1, bottomRect.Y, bottomRect.Right - 2, bottomRect.Y);
                        pen.Color = colorTable.InnerBorder;
                        g.DrawLine(pen, bottomRect.X + 1, bottomRect.Y + 1, bottomRect.Right - 2, bottomRect.Y + 1);
                    }
                }

                #endregion
            }
        }

        #endregion

        #region 无窗口的控件的背景呈现

        /// <summary>
        /// The switch dispatches on the exact runtime type name, so a subclass of one of these
        /// control types matches no case and paints nothing here. activated comes from the parent
        /// SkinForm and is passed to the caption box painters.
        /// </summary>
        protected override void OnRenderFormWndlessControl(FormWndlessControlRenderEventArgs e)
        {
            FormWndlessControl wndlessControl = e.WndlessControl;
            Graphics graphics = e.Graphics;
            Rectangle rect = e.ClipRectangle;

            #region //窗体控制

            //窗体
            SkinForm parentForm = wndlessControl.Parent as SkinForm;
            //窗体是否激活
            bool activated = parentForm.Actived;

            #endregion

            string typeName = wndlessControl.GetType().Name;
            switch (typeName)
            {
                case "FormWndlessImage":
                    #region FormWndlessImage 呈现

                    FormWndlessImage wndlessImage = wndlessControl as FormWndlessImage;
                    if (wndlessImage.Image != null)
                    {
                        // MakeTransparent selects the RenderImage overload that also receives the
                        // Transparent color. Without an image nothing is drawn.
                        if (wndlessImage.MakeTransparent)
                        {
                            RenderHelper.RenderImage(graphics, wndlessImage.Image, rect,
                                wndlessImage.Transparent);
                        }
                        else
                        {
                            RenderHelper.RenderImage(graphics, wndlessImage.Image, rect);
                        }
                    }
                    break;
                    #endregion
                case "FormWndlessLabel":
                    #region FormWndlessLabel 呈现

                    FormWndlessLabel label = wndlessControl as FormWndlessLabel;
                    // Label text is routed through OnRenderText so it follows the renderer's
                    // common text path. The event args are disposed as soon as that call returns.
                    using (TextRenderEventArgs tre = new TextRenderEventArgs(
                        graphics, label.Text, ColorTable.Fore, label.Font,
                        TextFormatHelper.GetTextFormat(label.TextAlign), rect))
                    {
                        OnRenderText(tre);
                    }
                    break;
                    #endregion
                case "FormWndlessLinkLabel":
                    #region FormWndlessLinkLabel 呈现

                    FormWndlessLinkLabel linkLabel = wndlessControl as FormWndlessLinkLabel;
                    Font linkFont = linkLabel.Font;
                    bool needDispose = false;
                    // Any state other than Normal gets an underlined copy of the label font.
                    // needDispose records that this method created the copy, so the label's own
                    // Font is never disposed here.
                    if (linkLabel.ControlState != ControlState.Normal)
                    {
                        linkFont = new Font(linkFont, linkFont.Style | FontStyle.Underline);
                        needDispose = true;
                    }
                    using (TextRenderEventArgs tre = new TextRenderEventArgs(
                        graphics, linkLabel.Text, ColorTable.Fore, linkFont,
                        TextFormatHelper.GetTextFormat(linkLabel.TextAlign), rect))
                    {
                        OnRenderText(tre);
                    }
                    if (needDispose)
                    {
                        linkFont.Dispose();
                    }
                    break;
                    #endregion
                case "FormWndlessBoxButton":
                    #region FormWndlessBoxButton 呈现

                    FormWndlessBoxButton boxButton = wndlessControl as FormWndlessBoxButton;
                    ControlState state = boxButton.ControlState;
                    ControlBoxStyle boxStyle = boxButton.BoxStyle;
                    // Restore reuses the maximize painter with its last argument set to true.
                    // ColorSelect receives only the graphics and the rectangle, with no state or
                    // activation.
                    switch (boxStyle)
                    {
                        case ControlBoxStyle.Maximize:
                            RenderMaximizeBox(graphics, rect, state, activated, false);
                            break;
                        case ControlBoxStyle.Minimize:
                            RenderMinimizeBox(graphics, rect, state, activated);
                            break;
                        case ControlBoxStyle.Restore:
                            RenderMaximizeBox(graphics, rect, state, activated, true);
                            break;
                        case ControlBoxStyle.Close:
                            RenderCloseBox(graphics, rect, state, activated);
                            break;
                        case ControlBoxStyle.ColorSelect:
                            RenderColorSelectBox(graphics, rect);
                            break;
                    }
                    // Every style except ColorSelect, including styles the switch above does not
                    // handle, gets a border whose shape RenderBoxBorder picks from BoxOrder.
                    if (boxButton.BoxStyle != ControlBoxStyle.ColorSelect)
                    {
                        using (new SmoothingModeGraphics(graphics))
                        {
                            RenderBoxBorder(graphics, rect, boxButton.BoxOrder);
                        }
                    }
                    break;
                    #endregion
                case "FormWndlessHelpButton":
                    #region FormWndlessHelpButton 呈现

                    FormWndlessHelpButton helpButton = wndlessControl as FormWndlessHelpButton;
                    // A help button whose BoxStyle is not Help draws nothing.
                    if (helpButton.BoxStyle == ControlBoxStyle.Help)
                    {
                        RenderHelpBox(graphics, rect, helpButton.Text, helpButton.Font,
                            helpButton.ControlState, activated);
                    }
                    break;
                    #endregion
                case "FormWndlessLinkStringLabel":
                    #region FormWndlessLinkStringLabel 呈现

                    FormWndlessLinkStringLabel linkStringLabel = wndlessControl as FormWndlessLinkStringLabel;
                    Font font = linkStringLabel.Font;
                    Font linkStringFont = linkStringLabel.LinkFont;
                    // Each piece is centered vertically and, if cut, is truncated at a word
                    // boundary with an ellipsis.
                    const TextFormatFlags tff = TextFormatFlags.VerticalCenter | TextFormatFlags.WordEllipsis;
                    foreach (LinkStringInfo info in linkStringLabel.LinkString.LinkStringInfos)
                    {
                        #region 做一下边界的控制

                        // rect is reassigned to each piece's Rect, which CalcLinkStringRect
                        // computed. The clipping compares against e.ClipRectangle, not the
                        // reassigned rect.
                        rect = info.Rect;
                        // A piece that starts past the clip's right edge gets width 0 and is
                        // skipped, and a piece that crosses the edge is cut. For example, with
                        // clip right 100, a piece at X 80 with width 50 is cut to width 20.
                        if (rect.X > e.ClipRectangle.Right)
                        {
                            rect.X = e.ClipRectangle.Right;
                            rect.Width = 0;
                        }
                        else if (rect.Right > e.ClipRectangle.Right)
                        {
                            rect.Width = e.ClipRectangle.Right - rect.X;
                        }

                        #endregion

                        if (rect.Width > 0)
                        {
                            // Link pieces use LinkFont and the LinkText color, while plain pieces
                            // use the label font and the Fore color.
                            if (info.IsLink)
                            {
                                OnRenderText(new TextRenderEventArgs(
                                    graphics, info.Text, ColorTable.LinkText, linkStringFont, tff, rect));
                            }
                            else
                            {
                                OnRenderText(new TextRenderEventArgs(
                                    graphics, info.Text, ColorTable.Fore, font, tff, rect));
                            }
                        }
                    }
                    break;
                    #endregion
            }
        }

        #region 帮助图标的呈现

        /// <summary>
        /// 帮助图标呈现
        /// </summary>
        /// <param name="g">画布</param>
        /// <param name="rect">控件的正常区域矩形</param>
        /// <param name="text">帮助文字</param>
        /// <param name="font">字体</param>
        /// <param name="controlState">控件状态</param>
        /// <param name="activated">窗体是否为激活状态</param>
        protected void RenderHelpBox(Graphics g, Rectangle rect, string text, Font font,
            ControlState controlState, bool activated)
        {
            // The idle color is Fore, replaced by the control-box pressed or hover color. The same
            // color fills the arrow and draws its lower bar.
            Color backColor = ColorTable.Fore;
            if (controlState == ControlState.Pressed)
            {
                backColor = ColorTable.ControlBoxPressed;
            }
            else if (controlState == ControlState.Hover)
            {
                backColor = ColorTable.ControlBoxHover;
            }

            Rectangle boxRect = rect;
            //文字
            if (!string.IsNullOrEmpty(text))
            {
                // With text, the text is drawn 2 pixels in from the left at its measured width,
                // and the arrow box is the 14 pixels after it. For example, rect X 0 and a text
                // width of 30 give text at 2–32, a box at 32–46 and a center X of 39. Without
                // text, the arrow centers in the whole rect.
                Rectangle rectText = rect;
                Size size = TextRenderer.MeasureText(text, font);
                rectText.X += 2;
                rectText.Width = size.Width;
                DrawText(new TextRenderEventArgs(
                    g, text, ColorTable.CaptionText, font, TextFormatFlags.VerticalCenter, rectText));
                boxRect.X = rectText.Right;
                boxRect.Width = 14;  //原始
            }
            //中心点
            Point p = new Point(boxRect.Left + boxRect.Width / 2, boxRect.Top + boxRect.Height / 2);
            // This is a downward triangle 10 pixels wide and 5 tall, hanging from the center
            // point. The two lines drawn next sit 2 and 3 pixels above it.
            Point[] points = new Point[]{
                new Point(p.X-5,p.Y),
                new Point(p.X+5,p.Y),
                new Point(p.X,p.Y+5)
            };

            using (new SmoothingModeGraphics(g))
            {
                using (Brush brush = new SolidBrush(backColor))
                {
                    g.FillPolygon(brush, points);
                }

                using (Pen pen = new Pen(backColor))
                {
                    // The lower bar uses the fill color, while the triangle outline and the upper
                    // bar use BoxButtonBorder.
                    g.DrawLine(pen, p.X - 4, p.Y - 2, p.X + 4, p.Y - 2);
                    pen.Color = ColorTable.BoxButtonBorder;
                    g.DrawPolygon(pen, points);
                    g.DrawLine(pen, p.X - 4, p.Y - 3, p.X + 4, p.Y - 3);
                }

                // The help box always gets the first-segment border over the whole rect, whether
                // or not it has text.
                RenderFirstBoxBorder(g, rect);
            }

        }

        #endregion

        #region 无窗体盒子边框的呈现

        /// <summary>
        /// Draws the bottom edge from right to left, a quarter arc for the bottom-left corner, and
        /// the left edge up to the top. The top and right are left open. A second pass repeats the
        /// outline one pixel inside in white at alpha 100.
        /// </summary>
        private void RenderFirstBoxBorder(Graphics g, Rectangle rect)
        {
            using (GraphicsPath path = new GraphicsPath())
            {
                path.AddLine(
                 rect.Right,
                 rect.Bottom,
                 rect.Left + 4,
                 rect.Bottom);

                // The arc's bounding square is the bottom-left 8x8 area, starting at 90° and
                // sweeping 90°. Its ends, at Left+4,Bottom and Left,Bottom-4, meet the two
                // straight lines.
                path.AddArc(
                    rect.Left,
                    rect.Bottom - 8,
                    8,
                    8,
                    90,
                    90);
                path.AddLine(
                    rect.Left,
                    rect.Bottom - 4,
                    rect.Left,
                    rect.Top);
                using (Pen pen = new Pen(ColorTable.FormBorder))
                {
                    g.DrawPath(pen, path);
                }
            }

            rect.Inflate(-1, -1); //刷新控件的大小
            using (GraphicsPath path = new GraphicsPath())
            {
                path.AddLine(
                rect.Right,
                rect.Bottom,
                rect.Left + 4,
                rect.Bottom);

                path.AddArc(
                    rect.Left,
                    rect.Bottom - 8,
                    8,
                    8,
                    90,
                    90);
                path.AddLine(
                    rect.Left,
                    rect.Bottom - 4,
                    rect.Left,
                    rect.Top);
                using (Pen pen = new Pen(Color.FromArgb(100, Color.White)))
                {
                    g.DrawPath(pen, path);
                }
            }
        }

        /// <summary>
        /// There is no rounded corner: just a FormBorder bottom line with a translucent white line
        /// one row above it.
        /// </summary>
        private void RenderNoneBoxBorder(Graphics g, Rectangle rect)
        {
            using (Pen pen = new Pen(ColorTable.FormBorder))
            {
                g.DrawLine(pen, rect.Left, rect.Bottom, rect.Right, rect.Bottom);
                pen.Color = Color.FromArgb(100, Color.White);
                g.DrawLine(pen, rect.Left, rect.Bottom - 1, rect.Right, rect.Bottom - 1);
            }
        }

        /// <summary>
        /// Mirrors the first segment: the right edge from the top down, a bottom-right quarter arc
        /// from 0° to 90°, then the bottom edge to the left, followed by the inset translucent
        /// white pass.
        /// </summary>
        private void RenderLastBoxBorder(Graphics g, Rectangle rect)
        {
            using (GraphicsPath path = new GraphicsPath())
            {
                path.AddLine(
                    rect.Right,
                    rect.Top,
                    rect.Right,
                    rect.Bottom - 4);

                path.AddArc(
                    rect.Right - 8,
                    rect.Bottom - 8,
                    8,
                    8,
                    0,
                    90);
                path.AddLine(
                    rect.Right - 4,
                    rect.Bottom,
                    rect.Left,
                    rect.Bottom);
                using (Pen pen = new Pen(ColorTable.FormBorder))
                {
                    g.DrawPath(pen, path);
                }
            }

            rect.Inflate(-1, -1);
            using (GraphicsPath path = new GraphicsPath())
            {
                path.AddLine(
                   rect.Right,
                   rect.Top,
                   rect.Right,
                   rect.Bottom - 4);

                path.AddArc(
                    rect.Right - 8,
                    rect.Bottom - 8,
                    8,
                    8,
                    0,
                    90);
                path.AddLine(
                    rect.Right - 4,
                    rect.Bottom,
                    rect.Left,
                    rect.Bottom);
                using (Pen pen = new Pen(Color.FromArgb(100, Color.White)))
                {
                    g.DrawPath(pen, path);
                }
            }
        }

        /// <summary>
        /// Both bottom corners are rounded. The gap between the bottom-right arc and the
        /// bottom-left arc becomes the bottom edge, because GraphicsPath joins consecutive segments
        /// of a figure with a straight line.
        /// </summary>
        private void RenderAllBoxBorder(Graphics g, Rectangle rect)
        {
            using (GraphicsPath path = new GraphicsPath())
            {
                path.AddLine(
                    rect.Right,
                    rect.Top,
                    rect.Right,
                    rect.Bottom - 4);

                path.AddArc(
                    rect.Right - 8,
                    rect.Bottom - 8,
                    8,
                    8,
                    0,
                    90);
                path.AddArc(
                    rect.Left,
                    rect.Bottom - 8,
                    8,
                    8,
                    90,
                    90);
                path.AddLine(
                    rect.Left,
                    rect.Bottom - 4,
                    rect.Left,
                    rect.Top);
                using (Pen pen = new Pen(ColorTable.FormBorder))
                {
                    g.DrawPath(pen, path);
                }
            }
            rect.Inflate(-1, -1);
            using (GraphicsPath path = new GraphicsPath())
            {
                path.AddLine(
                  rect.Right,
                  rect.Top,
                  rect.Right,
                  rect.Bottom - 4);

                path.AddArc(
                    rect.Right - 8,
                    rect.Bottom - 8,
                    8,
                    8,
                    0,
                    90);
                path.AddArc(
                    rect.Left,
                    rect.Bottom - 8,
                    8,
                    8,
                    90,
                    90);
                path.AddLine(
                    rect.Left,
                    rect.Bottom - 4,
                    rect.Left,
                    rect.Top);
                using (Pen pen = new Pen(Color.FromArgb(100, Color.White)))
                {
                    g.DrawPath(pen, path);
                }
            }
        }

        /// <summary>
        /// BoxOrder values other than the four handled here draw no border.
        /// </summary>
        private void RenderBoxBorder(Graphics g, Rectangle rect, BoxOrder boxOrder)
        {
            if (boxOrder == BoxOrder.None)
            {
                RenderNoneBoxBorder(g, rect);
                return;
            }
            if (boxOrder == BoxOrder.First)
            {
                RenderFirstBoxBorder(g, rect);
                return;
            }
            if (boxOrder == BoxOrder.Last)
            {
                RenderLastBoxBorder(g, rect);
                return;
            }
            if (boxOrder == BoxOrder.All)
            {
                RenderAllBoxBorder(g, rect);
                return;
            }
        }

        #endregion 

        #endregion
        #endregion

        #region PanelBackground相关

        /// <summary>
        /// Paints three layers over the clip: a horizontal gradient from CaptionActive to the
        /// middle caption color, then a vertical wash from transparent to white, then an 8-pixel
        /// strip that fades into CaptionActiveEnd at the right.
        /// </summary>
        protected override void OnRenderPanelBackground(PanelBackgroundRenderEventArgs e)
        {
            Graphics g = e.Graphics;
            Rectangle rect = e.ClipRectangle;
            Style2ColorTable colorTable = Style2ColorTable;

            // PixelOffsetMode is set on the shared Graphics and not restored, so it stays in
            // effect for any later drawing on it.
            g.PixelOffsetMode = System.Drawing.Drawing2D.PixelOffsetMode.HighQuality;
            using (LinearGradientBrush brush = new LinearGradientBrush(rect, 
                colorTable.CaptionActive, colorTable.CaprtionActiveMiddle, 
                LinearGradientMode.Horizontal))
            {
                g.FillRectangle(brush, rect);
            }

            using (LinearGradientBrush brush = new LinearGradientBrush(rect,
                Color.Transparent, Color.White, LinearGradientMode.Vertical))
            {
                #region 线性渐变画刷的Blend

                Blend blend = new Blend();
                blend.Positions = new float[] { 0.0F, 0.2F, 0.3F, 1.0F };
                // Factors rise from 0.2 to 0.7, so the white wash is already 20% strong at the top
                // and reaches 70% at the bottom.
                blend.Factors = new float[] { .2F, .5F, 0.6F, 0.7F };
                brush.Blend = blend;
                
                #endregion

                g.FillRectangle(brush, rect);
            }

            Rectangle rectRight = rect;
            // X comes from rect.Width, not rect.Right, so the strip lands at the right edge only
            // when the clip starts at X 0. For example, a clip of 0,0,200,50 gives a strip at
            // 192,0,8,50.
            rectRight.X = rect.Width - 8;
            rectRight.Width = 8;

            using (LinearGradientBrush brush = new LinearGradientBrush(rectRight,
                Color.Transparent, colorTable.CaptionActiveEnd, LinearGradientMode.Horizontal))
            {
                #region blend
                Blend blend = new Blend();
                blend.Positions = new float[] { 0.0F, .4F, .8f, 1.0F };
                // Factors 0, 0.1, 0.4 and 1 keep the strip nearly transparent over its first 40%.
                // Most of the shift to CaptionActiveEnd happens in the last fifth.
                blend.Factors = new float[] { .0F, .1F, .4F, 1.0F };
                brush.Blend = blend;
                #endregion

                g.FillRectangle(brush, rectRight);
            }
        }
        #endregion
    }
}
