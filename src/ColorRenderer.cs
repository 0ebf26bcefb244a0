/*
 * Paints a themed look for WinForms tool strips, menus, status strips, skinned forms and several
 * custom controls by overriding the drawing hooks of RendererBase, taking nearly every colour from
 * one lazily created DefaultColorTable. Each hook reads its event data, works out rectangles in
 * item or control coordinates, and draws with GDI+ brushes, pens and paths, often through
 * GraphicsPathHelper, RenderHelper and ControlPaintEx. Dropdown menus may reserve a vertical logo
 * strip, so the margin, background, image, check, text, arrow and separator hooks all shift by
 * offsets chosen through NeedDrawLogo. The colour table and the logo text are the only shared
 * state.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Zalteno.Controls.ColorManager;
using Zalteno.Controls.Win32;
using Zalteno.Controls.Drawing;

namespace Zalteno.Controls
{
    /// <summary>
    /// 主题绘图器
    /// </summary>
    public class ColorRenderer : RendererBase
    {
        /// <summary>
        /// 初始化 ColorRenderer 类的新实例.
        /// </summary>
        public ColorRenderer()
            : base()
        {
        }

        /// <summary>
        /// 基色.
        /// </summary>
        /// <param name="baseColor">基色.</param>
        public ColorRenderer(Color baseColor)
            : this(new DefaultColorTable(baseColor))
        {
        }

        /// <summary>
        /// 颜色表.
        /// </summary>
        /// <param name="colortable">颜色表.</param>
        public ColorRenderer(DefaultColorTable colortable)
        {
            // The table passed here is stored as given; if it is null, the ColorTable getter
            // replaces it with a default table on first access, so every hook can read ColorTable
            // without its own null check.
            _colorTable = colortable;
        }

        /// <summary>
        /// 主题色配置
        /// </summary>
        public DefaultColorTable ColorTable
        {
            get 
            {
                // Lazy creation covers both the parameterless constructor and a null table passed
                // in. After the first read the same instance is returned each time, so a colour
                // changed on it shows up in every later paint.
                if (_colorTable == null)
                {
                    _colorTable = new DefaultColorTable();
                }
                return _colorTable; 
            }
        }

        /// <summary>
        /// 菜单标志文字.
        /// </summary>
        public string MenuLogoString
        {
            // The value is read on every paint of a logo strip. A null or empty string suppresses
            // only the text; the gradient logo strip is still drawn whenever NeedDrawLogo is true.
            get { return _menuLogoString; }
            set { _menuLogoString = value; }
        }

        #region 默认绘统率器
        /// <summary>
        /// Width in pixels of both the logo strip and the image column of dropdown menus. The
        /// separator hook uses twice this value when a logo is present, because it must clear both
        /// columns.
        /// </summary>
        static readonly int OffsetMargin = 24;//MenuStrip的左边有一定距离.
        /// <summary>
        /// Backing field for ColorTable; it may stay null until the getter first runs.
        /// </summary>
        DefaultColorTable _colorTable;
        /// <summary>
        /// Default logo text, drawn rotated in the logo strip of top-level menu dropdowns and
        /// context menus.
        /// </summary>
        string _menuLogoString = "示例软件";

        /// <summary>
        /// 绘统一工具栏或菜单的工具栏.
        /// </summary>
        /// <param name="e">事件数据.</param>
        protected override void OnRenderToolStripBackground(ToolStripRenderEventArgs e)
        {
            // A transparent strip gets the base class painting and none of the themed fills, so
            // whatever is behind it shows through.
            if (e.BackColor == Color.Transparent)
            {
                base.OnRenderToolStripBackground(e);
                return;
            }
            ToolStrip toolStrip = e.ToolStrip;
            Graphics g = e.Graphics;
            Rectangle bounds = e.AffectedBounds;

            // Dropdowns are given a rounded window region of radius 6 on each background paint and
            // are then filled with BackNormal. Other strips, such as menu bars and toolbars, keep
            // a rectangular shape and are filled with Base.
            if (toolStrip is ToolStripDropDown)
            {
                //菜单背景...
                RegionHelper.CreateRegion(toolStrip, bounds, 6, RoundStyle.All);
                using (SolidBrush brush = new SolidBrush(ColorTable.BackNormal))
                {
                    g.FillRectangle(brush, bounds);
                }
            }
            else
            {
                //工具栏背景...
                using (SolidBrush brush = new SolidBrush(ColorTable.Base))
                {
                    g.FillRectangle(brush, bounds);
                }
            }
        }

        /// <summary>
        /// 绘图片边栏.
        /// </summary>
        /// <param name="e">事件数据.</param>
        protected override void OnRenderImageMargin(ToolStripRenderEventArgs e)
        {
            //图片边栏...
            ToolStrip toolStrip = e.ToolStrip;
            Graphics g = e.Graphics;
            Rectangle bounds = e.AffectedBounds;

            if (toolStrip is ToolStripDropDown)
            {
                // The logo decision is made on each paint from the strip's owner, so one renderer
                // shows a logo on top-level menus and context menus but not on submenus.
                bool drawLogo = NeedDrawLogo(toolStrip);
                bool rightToLeft = toolStrip.RightToLeft == RightToLeft.Yes;
                Rectangle imageBounds = bounds;
                imageBounds.Width = OffsetMargin;
                // With a logo, the 24-pixel strip sits 2 pixels in from the edge and the image
                // column follows it: at logoBounds.Right for left-to-right, one OffsetMargin
                // further left for right-to-left. Example: bounds.X = 0, left-to-right, puts the
                // logo at 2 to 26 and the image column at 26 to 50.
                if (drawLogo)
                {
                    Rectangle logoBounds = bounds;
                    logoBounds.Width = OffsetMargin;
                    if (rightToLeft)
                    {
                        logoBounds.X -= 2;
                        imageBounds.X = logoBounds.X - OffsetMargin;
                    }
                    else
                    {
                        logoBounds.X += 2;
                        imageBounds.X = logoBounds.Right;
                    }
                    // The strip is shrunk by 1 pixel top and bottom before the brush is built,
                    // then again inside the brush scope before the path is built, so the rounded
                    // path is 1 pixel shorter at each end than the gradient rectangle.
                    logoBounds.Y += 1;
                    logoBounds.Height -= 2;


                    // The gradient runs top to bottom from BackHover to BackNormal. With this
                    // blend, 20 percent of the way down only 10 percent of BackNormal is mixed in
                    // and the bottom is 90 percent BackNormal, so the strip stays close to the
                    // hover colour for most of its height.
                    using (LinearGradientBrush lgb = new LinearGradientBrush(logoBounds, ColorTable.BackHover, ColorTable.BackNormal, 90f))
                    {
                        Blend blend = new Blend();
                        blend.Positions = new float[] { 0f, 0.2f, 1f };
                        blend.Factors = new float[] { 0f, 0.1f, 0.9f };
                        lgb.Blend = blend;
                        logoBounds.Y += 1;
                        logoBounds.Height -= 2;

                        using (GraphicsPath path = GraphicsPathHelper.CreatePath(logoBounds, 8, RoundStyle.All, false))
                        {
                            using (new SmoothingModeGraphics(g))
                            {
                                g.FillPath(lgb, path);
                            }
                        }
                    }
                    // The no-wrap format with character ellipsis cuts a logo string longer than
                    // the strip rather than wrapping it. The bold 11-point font uses the strip's
                    // own font family.
                    using (StringFormat sf = new StringFormat(StringFormatFlags.NoWrap))
                    using (Font f = new Font(toolStrip.Font.FontFamily, 11, FontStyle.Bold))
                    {
                        sf.Alignment = StringAlignment.Near;
                        sf.LineAlignment = StringAlignment.Center;
                        sf.Trimming = StringTrimming.EllipsisCharacter;
                        // Translating to the bottom-left corner of the strip and rotating by 270
                        // degrees makes the text run upward. The layout rectangle therefore swaps
                        // the sides, taking the strip height as the text length and the strip
                        // width as the line height.
                        g.TranslateTransform(logoBounds.X, logoBounds.Bottom);
                        g.RotateTransform(270);
                        using (new TextRenderingHintGraphics(g))
                        {
                            Rectangle rt = new Rectangle(0, 0, logoBounds.Height, logoBounds.Width);
                            // An empty or null logo string skips only the text; the transform is
                            // still reset right after.
                            if (!string.IsNullOrEmpty(MenuLogoString))
                            {
                                using (Brush brush = new SolidBrush(ColorTable.Fore))
                                {
                                    g.DrawString(MenuLogoString, f, brush, rt, sf);
                                }
                            }
                            // ResetTransform returns the Graphics to the identity transform, which
                            // the image column and edge line drawn next rely on; it also discards
                            // any transform the caller had set before this hook.
                            g.ResetTransform();
                        }
                    }
                }
                else
                {
                    // Without a logo the column keeps its OffsetMargin width and stays at the menu
                    // edge apart from this 3-pixel nudge.
                    if (rightToLeft)
                    {
                        imageBounds.X -= 3;//菜单右边的图片少了3个像素位置.
                    }
                    else
                    {
                        imageBounds.X += 3;//菜单左边的图片少了3个像素位置.
                    }
                }

                // The column is inset 2 pixels at the top and at the bottom, and the edge line
                // drawn below spans exactly the same height.
                imageBounds.Y += 2;
                imageBounds.Height -= 4;
                // DropDownImageBack fills the column over the strip background.
                using (SolidBrush brush = new SolidBrush(ColorTable.DropDownImageBack))
                {
                    g.FillRectangle(brush, imageBounds);
                }
                //边线长度.
                Point p1, p2;
                // The edge line sits on the side of the column facing the item text: its left edge
                // for right-to-left, its last pixel column (Right - 1) for left-to-right.
                if (rightToLeft)
                {
                    p1 = new Point(imageBounds.X, imageBounds.Y);
                    p2 = new Point(imageBounds.X, imageBounds.Bottom);
                }
                else
                {
                    p1 = new Point(imageBounds.Right - 1, imageBounds.Y);
                    p2 = new Point(imageBounds.Right - 1, imageBounds.Bottom);
                }
                // The edge line uses ToolStripSeparator, the same colour the separator hook uses
                // for dropdown separators.
                using (Pen pen = new Pen(ColorTable.ToolStripSeparator))
                {
                    g.DrawLine(pen, p1, p2);
                }
            }
            else
            {
                // Only dropdowns get the custom image margin; every other strip keeps the base
                // class margin.
                base.OnRenderImageMargin(e);
            }
        }

        /// <summary>
        /// 绘菜单边框.
        /// </summary>
        /// <param name="e">事件数据.</param>
        protected override void OnRenderToolStripBorder(ToolStripRenderEventArgs e)
        {
            ToolStrip toolStrip = e.ToolStrip;
            Graphics g = e.Graphics;
            Rectangle bounds = e.AffectedBounds;
            // Dropdowns get a double border. The outer rounded path is widened by the FormBorder
            // pen and then stroked, giving a thicker outer line under anti-aliasing; after that
            // scope ends a second path 1 pixel further in is stroked with FormInnerBorder.
            if (toolStrip is ToolStripDropDown)
            {
                using (new SmoothingModeGraphics(g))
                {
                    using (GraphicsPath borderPath = GraphicsPathHelper.CreatePath(bounds, 6, RoundStyle.All, true))
                    using (Pen pen = new Pen(ColorTable.FormBorder))
                    {
                        borderPath.Widen(pen);
                        g.DrawPath(pen, borderPath);
                    }
                }
                bounds.Inflate(-1, -1);
                using (GraphicsPath path = GraphicsPathHelper.CreatePath(bounds, 6, RoundStyle.All, true))
                using (Pen pen = new Pen(ColorTable.FormInnerBorder))
                {
                    g.DrawPath(pen, path);
                }
            }
            else
            {
                base.OnRenderToolStripBorder(e);
            }
        }

        /// <summary>
        /// 绘 item 背景.
        /// </summary>
        /// <param name="e">事件参数.</param>
        protected override void OnRenderMenuItemBackground(ToolStripItemRenderEventArgs e)
        {
            ToolStrip toolStrip = e.ToolStrip;
            ToolStripItem item = e.Item;
            // Disabled items return before any drawing, so they get neither the themed highlight
            // nor the base class background.
            if (!item.Enabled)
            {
                return;
            }
            Graphics g = e.Graphics;
            // Item backgrounds are painted in item coordinates, so the rectangle starts at the
            // origin with the item's own size.
            Rectangle bounds = new Rectangle(Point.Empty, e.Item.Size);
            // The smoothing scope object lives until the explicit Dispose at the end of the
            // method, so every branch below, including the base class calls, runs inside it.
            SmoothingModeGraphics sMode = new SmoothingModeGraphics(g);

            //菜单的背景...
            if (toolStrip is MenuStrip)
            {
                // Gradient direction follows the strip: a horizontal menu bar gets a vertical
                // gradient and a vertical bar a horizontal one. The button hooks below use the
                // same rule.
                LinearGradientMode gradientMode = toolStrip.Orientation == Orientation.Horizontal ? LinearGradientMode.Vertical : LinearGradientMode.Horizontal;
                // Selected is tested before Pressed, so an item that is both is drawn with the
                // hover colour; items that are neither go to the base class.
                if (item.Selected)
                {
                    //鼠标移上去时的样子.
                    RenderHelper.RenderBackgroundInternal(g, bounds, ColorTable.BackHover, ColorTable.Border, ColorTable.InnerBorder, RoundStyle.All, true, false, gradientMode);
                }
                else if (item.Pressed)
                {
                    //鼠标点上去时的样子.
                    RenderHelper.RenderBackgroundInternal(g, bounds, ColorTable.BackPressed, ColorTable.Border, ColorTable.InnerBorder, RoundStyle.All, true, false, gradientMode);
                }
                else
                {
                    base.OnRenderMenuItemBackground(e);
                }
            }//下拉菜单的背景...
            else if (toolStrip is ToolStripDropDown)
            {
                // The highlight is inset 4 pixels on each side and, with a logo, also narrowed by
                // the 24-pixel strip. Example: a 200-pixel item with a logo gives X = 28 and width
                // 168 for left-to-right, or X = 4 and width 168 for right-to-left, leaving the
                // logo side free either way.
                bool drawLogo = NeedDrawLogo(toolStrip);
                int logoOffsetMargin = drawLogo ? OffsetMargin : 0;
                if (item.RightToLeft == RightToLeft.Yes)
                {
                    bounds.X += 4;
                }
                else
                {
                    bounds.X += logoOffsetMargin + 4;
                }
                bounds.Width -= logoOffsetMargin + 8;
                // One pixel is taken off the bottom, so the highlight ends a pixel above the next
                // item's area.
                bounds.Height -= 1;
                // Dropdown items use the form border colours for their outline, unlike the menu
                // bar which uses Border and InnerBorder; unselected dropdown items fall back to
                // the base class.
                if (item.Selected)
                {
                    //鼠标移上去时的样子.
                    RenderHelper.RenderBackgroundInternal(g, bounds, ColorTable.BackHover, ColorTable.FormBorder, ColorTable.FormInnerBorder, RoundStyle.All, true, false, LinearGradientMode.Vertical);
                }
                else
                {
                    base.OnRenderMenuItemBackground(e);
                }
            }
            else
            {
                base.OnRenderMenuItemBackground(e);
            }

            sMode.Dispose();
        }

        /// <summary>
        /// 绘 item 图片.
        /// </summary>
        /// <param name="e">事件参数.</param>
        protected override void OnRenderItemImage(ToolStripItemImageRenderEventArgs e)
        {
            // Only menu items inside dropdowns are moved; every other image goes to the base class
            // unchanged.
            ToolStrip toolStrip = e.ToolStrip;
            Graphics g = e.Graphics;

            //对菜单降档支持...
            if ((toolStrip is ToolStripDropDown) && (e.Item is ToolStripMenuItem))
            {
                bool drawLogo = NeedDrawLogo(toolStrip);
                int logoOffsetMargin = drawLogo ? OffsetMargin : 0;
                ToolStripMenuItem item = (ToolStripMenuItem)e.Item;
                // Checked menu items return without drawing their image, because OnRenderItemCheck
                // paints a check box in the same column.
                if (item.Checked)
                {
                    return;
                }

                // The image rectangle moves by the logo width plus 2 pixels, leftward for
                // right-to-left items, and a new event object carries the moved rectangle to the
                // base class. Example: ImageRectangle.X = 4 with a logo becomes 30, without one 6.
                Rectangle rt = e.ImageRectangle;
                if (e.Item.RightToLeft == RightToLeft.Yes)
                {
                    rt.X -= logoOffsetMargin + 2;
                }
                else
                {
                    rt.X += logoOffsetMargin + 2;
                }
                // The interpolation scope surrounds the base call, so a scaled image is resampled
                // under that mode.
                using (new InterpolationModeGraphics(g))
                {
                    ToolStripItemImageRenderEventArgs args = new ToolStripItemImageRenderEventArgs(g, e.Item, e.Image, rt);
                    base.OnRenderItemImage(args);
                }
            }
            else
            {
                base.OnRenderItemImage(e);
            }
        }

        /// <summary>
        /// 绘 item 文本.
        /// </summary>
        /// <param name="e">事件参数.</param>
        protected override void OnRenderItemText(ToolStripItemTextRenderEventArgs e)
        {
            ToolStrip toolStrip = e.ToolStrip;
            // Overflow menus share the dropdown colours: a selected item uses SelectedFore and all
            // others plain black, while items on menu bars and toolbars always use Fore.
            if (toolStrip is ToolStripDropDown || toolStrip is ToolStripOverflow)
            {
                e.TextColor = e.Item.Selected ? ColorTable.SelectedFore : Color.Black;
            }
            else
            {
                e.TextColor = ColorTable.Fore;
            }

            // Text moves 18 pixels when a logo is present, less than the 24 used for images; the
            // changed TextRectangle is written back so the base class draws at the new place.
            if ((toolStrip is ToolStripDropDown) && (e.Item is ToolStripMenuItem))
            {
                bool drawLogo = NeedDrawLogo(toolStrip);
                int logoOffsetMargin = drawLogo ? 18 : 0;
                Rectangle rt = e.TextRectangle;
                if (e.Item.RightToLeft == RightToLeft.Yes)
                {
                    rt.X -= logoOffsetMargin;
                }
                else
                {
                    rt.X += logoOffsetMargin;
                }
                e.TextRectangle = rt;
            }

            base.OnRenderItemText(e);
        }

        /// <summary>
        /// 绘 item 选择图片.
        /// </summary>
        /// <param name="e">事件参数.</param>
        protected override void OnRenderItemCheck(ToolStripItemImageRenderEventArgs e)
        {
            ToolStrip toolStrip = e.ToolStrip;
            Graphics g = e.Graphics;
            // Check boxes are drawn by hand only for dropdown menu items, at the same
            // 2-pixel-plus-logo offset as images; the box is forced to 13 pixels wide and shrunk
            // by 1 at the top and 2 at the bottom. Example: an ImageRectangle of 4, 2, 16, 20
            // without a logo becomes 6, 3, 13, 17.
            if (toolStrip is ToolStripDropDown && e.Item is ToolStripMenuItem)
            {
                bool drawLogo = NeedDrawLogo(toolStrip);
                int logoOffsetMargin = drawLogo ? OffsetMargin : 0;
                Rectangle rt = e.ImageRectangle;
                if (e.Item.RightToLeft == RightToLeft.Yes)
                {
                    rt.X -= logoOffsetMargin + 2;
                }
                else
                {
                    rt.X += logoOffsetMargin + 2;
                }
                rt.Width = 13;
                rt.Y += 1;
                rt.Height -= 3;
                // Fill, edge and check mark all share one anti-aliasing scope, and are drawn in
                // that order so the mark lies on top.
                using (new SmoothingModeGraphics(g))
                {
                    //绘制背景区域...
                    using (GraphicsPath path = new GraphicsPath())
                    {
                        path.AddRectangle(rt);
                        // The path gradient runs from BackPressed at the rectangle edge to
                        // DropDownImageBack at its centre; with the blend, 30 percent of the way
                        // in from the edge the colour is half way between the two.
                        using (PathGradientBrush brush = new PathGradientBrush(path))
                        {
                            brush.CenterColor = ColorTable.DropDownImageBack;
                            brush.SurroundColors = new Color[] { ColorTable.BackPressed };
                            Blend blend = new Blend();
                            blend.Positions = new float[] { 0f, 0.3f, 1f };
                            blend.Factors = new float[] { 0f, 0.5f, 1f };
                            brush.Blend = blend;
                            // The brush is built on the path of rt and fills rt itself, so the
                            // gradient exactly covers the box.
                            g.FillRectangle(brush, rt);
                        }
                    }
                    //绘制边线...
                    using (Pen pen = new Pen(ColorTable.BackPressed))
                    {
                        g.DrawRectangle(pen, rt);
                    }
                    //绘制标记...
                    ControlPaintEx.DrawCheckedFlag(g, rt, ColorTable.Fore);
                }
            }
            else
            {
                base.OnRenderItemCheck(e);
            }
        }

        /// <summary>
        /// 绘扩展箭头.
        /// </summary>
        /// <param name="e"></param>
        protected override void OnRenderArrow(ToolStripArrowRenderEventArgs e)
        {
            ToolStrip toolStrip = e.Item.Owner;
            // Arrow colour is set only for enabled items; disabled items keep the colour already
            // in the event data. Dropdown and overflow items use SelectedFore when selected and
            // black otherwise, other strips Fore.
            if (e.Item.Enabled)
            {
                e.ArrowColor = ((toolStrip is ToolStripDropDown) || e.Item.Placement == ToolStripItemPlacement.Overflow) ? (e.Item.Selected ? ColorTable.SelectedFore : Color.Black) : ColorTable.Fore;
            }

            if ((toolStrip is ToolStripDropDown) && (e.Item is ToolStripMenuItem))
            {
                bool drawLogo = NeedDrawLogo(toolStrip);
                // Submenu arrows move only 3 pixels when a logo is present, and the moved
                // rectangle is written back before the base class draws the arrow.
                int logoOffsetMargin = drawLogo ? 3 : 0;
                Rectangle rt = e.ArrowRectangle;
                if (e.Item.RightToLeft == RightToLeft.Yes)
                {
                    rt.X -= logoOffsetMargin;
                }
                else
                {
                    rt.X += logoOffsetMargin;
                }
                e.ArrowRectangle = rt;
            }
            base.OnRenderArrow(e);
        }

        /// <summary>
        /// 绘 item 前面的分割线.
        /// </summary>
        /// <param name="e">事件参数.</param>
        protected override void OnRenderSeparator(ToolStripSeparatorRenderEventArgs e)
        {
            ToolStrip toolStrip = e.ToolStrip;
            Rectangle rt = e.Item.ContentRectangle;
            Graphics g = e.Graphics;
            Color backColor = Color.Transparent;
            Color baseColor = ColorTable.Separator;
            Color shadowColor = ColorTable.SeparatorShadow;
            // In dropdowns the line must clear the image column and, with a logo, the logo strip
            // too, so the offset is 48 or 24. Example, left-to-right with a logo and content width
            // 180: X grows by 50 and the width becomes 128. For right-to-left only the width
            // shrinks, so the line starts at the left and stops short of the columns on the right.
            if (toolStrip is ToolStripDropDown)
            {
                bool drawLogo = NeedDrawLogo(toolStrip);
                int logoOffsetMargin = drawLogo ? OffsetMargin * 2 : OffsetMargin;
                if (e.Item.RightToLeft != RightToLeft.Yes)
                {
                    rt.X += logoOffsetMargin + 2;
                }
                rt.Width -= logoOffsetMargin + 4;
                // Dropdown separators switch to the ToolStripSeparator colour pair; other strips
                // keep Separator and SeparatorShadow.
                baseColor = ColorTable.ToolStripSeparator;
                shadowColor = ColorTable.ToolStripSeparatorShadow;
            }
            // backColor stays Transparent here, so the line fades out toward both of its ends.
            RenderSeparatorLine(g, rt, baseColor, backColor, shadowColor, e.Vertical);
        }

        /// <summary>
        /// 绘 button 背景.
        /// </summary>
        /// <param name="e">事件参数.</param>
        protected override void OnRenderButtonBackground(ToolStripItemRenderEventArgs e)
        {
            ToolStrip toolStrip = e.ToolStrip;
            ToolStripButton button = e.Item as ToolStripButton;
            Graphics g = e.Graphics;

            // Only ToolStripButton items are handled; for any other item this hook draws nothing
            // at all, not even the base class background.
            if (button != null)
            {
                // As for menu items, a horizontal strip gets a vertical gradient and a vertical
                // strip a horizontal one.
                LinearGradientMode gradientMode = toolStrip.Orientation == Orientation.Horizontal ? LinearGradientMode.Vertical : LinearGradientMode.Horizontal;
                SmoothingModeGraphics sMode = new SmoothingModeGraphics(g);
                Rectangle rt = new Rectangle(Point.Empty, button.Size);
                // A background image is painted first so the state highlight lies over it; when
                // the button is selected, its content rectangle is passed as the image rectangle
                // instead of the full button.
                if (button.BackgroundImage != null)
                {
                    Rectangle imageRect = button.Selected ? button.ContentRectangle : rt;
                    ControlPaintEx.DrawBackgroundImage(g, button.BackgroundImage, ColorTable.BackNormal, button.BackgroundImageLayout, rt, imageRect);
                }
                // Checked or indeterminate buttons always get a highlight, Base when idle.
                // Unchecked buttons get one only while selected and otherwise show the strip
                // background.
                if (button.CheckState != CheckState.Unchecked)
                {
                    Color baseColor = ColorTable.Base;
                    if (button.Selected)
                    {
                        baseColor = ColorTable.BackHover;
                    }
                    // Pressed is checked after Selected, so it wins when both hold.
                    if (button.Pressed)
                    {
                        baseColor = ColorTable.BackPressed;
                    }
                    //选择状态图片背景.
                    RenderHelper.RenderBackgroundInternal(g, rt, baseColor, ColorTable.Border, ColorTable.InnerBorder, RoundStyle.All, true, false, gradientMode);
                }
                else
                {
                    if (button.Selected)
                    {
                        Color baseColor = ColorTable.BackHover;
                        if (button.Pressed)
                        {
                            baseColor = ColorTable.BackPressed;
                        }
                        //未选择状态图片背景.
                        RenderHelper.RenderBackgroundInternal(g, rt, baseColor, ColorTable.Border, ColorTable.InnerBorder, RoundStyle.All, true, false, gradientMode);
                    }
                }
                sMode.Dispose();
            }
        }

        /// <summary>
        /// 绘带下拉菜单的 button 背景.
        /// </summary>
        /// <param name="e">事件参数.</param>
        protected override void OnRenderDropDownButtonBackground(ToolStripItemRenderEventArgs e)
        {
            ToolStrip toolStrip = e.ToolStrip;
            // Items that are not ToolStripDropDownItem draw nothing here.
            ToolStripDropDownItem dbutton = e.Item as ToolStripDropDownItem;
            if (dbutton != null)
            {
                LinearGradientMode gradientMode = toolStrip.Orientation == Orientation.Horizontal ? LinearGradientMode.Vertical : LinearGradientMode.Horizontal;
                Graphics g = e.Graphics;
                SmoothingModeGraphics sMode = new SmoothingModeGraphics(g);
                Rectangle rt = new Rectangle(Point.Empty, dbutton.Size);
                // The pressed colour is used only when the button is pressed and actually has
                // dropdown items; a pressed button without items falls through to the selected
                // test.
                if (dbutton.Pressed && dbutton.HasDropDownItems)
                {
                    //选择状态图片背景.
                    RenderHelper.RenderBackgroundInternal(g, rt, ColorTable.BackPressed, ColorTable.Border, ColorTable.InnerBorder, RoundStyle.All, true, false, gradientMode);
                }
                else if (dbutton.Selected)
                {
                    //未选择状态图片背景.
                    RenderHelper.RenderBackgroundInternal(g, rt, ColorTable.BackHover, ColorTable.Border, ColorTable.InnerBorder, RoundStyle.All, true, false, gradientMode);
                }
                else
                {
                    // An idle dropdown button falls back to the base class background.
                    base.OnRenderDropDownButtonBackground(e);
                }
                sMode.Dispose();
            }
        }

        /// <summary>
        /// 绘分割的 button 背景.
        /// </summary>
        /// <param name="e">事件参数.</param>
        protected override void OnRenderSplitButtonBackground(ToolStripItemRenderEventArgs e)
        {
            ToolStrip toolStrip = e.ToolStrip;
            // Items that are not split buttons go to the base class; for split buttons the base
            // class is never called.
            ToolStripSplitButton splitButton = e.Item as ToolStripSplitButton;
            if (splitButton != null)
            {
                Graphics g = e.Graphics;
                LinearGradientMode gradientMode = toolStrip.Orientation == Orientation.Horizontal ? LinearGradientMode.Vertical : LinearGradientMode.Horizontal;
                Rectangle bounds = new Rectangle(Point.Empty, splitButton.Size);

                SmoothingModeGraphics sMode = new SmoothingModeGraphics(g);
                // The arrow turns ControlDark only when the whole strip is disabled, not when just
                // this button is.
                Color arrowColor = toolStrip.Enabled ? ColorTable.Fore : SystemColors.ControlDark;

                if (splitButton.BackgroundImage != null)
                {
                    Rectangle imageRect = splitButton.Selected ? splitButton.ContentRectangle : bounds;
                    ControlPaintEx.DrawBackgroundImage(g, splitButton.BackgroundImage, ColorTable.BackNormal, splitButton.BackgroundImageLayout, bounds, imageRect);
                }

                // Four cases are drawn: main part pressed, any other pressed state including the
                // dropdown part, hover, and idle. The arrow is drawn in each of them.
                if (splitButton.ButtonPressed)
                {
                    //选择左边按钮.
                    Rectangle pressedRect = splitButton.ButtonBounds;
                    Padding p = splitButton.RightToLeft == RightToLeft.Yes ? new Padding(0, 1, 1, 1) : new Padding(1, 1, 0, 1);
                    // The pressed area is the main part deflated by 1 pixel on its three outer
                    // sides, leaving the splitter side, then shrunk by 1 more all round. The whole
                    // button first gets the hover background, and the pressed colour with
                    // left-rounded corners is painted only inside the clipped main part.
                    pressedRect = LayoutUtils.DeflateRect(pressedRect, p);
                    RenderHelper.RenderBackgroundInternal(g, bounds, ColorTable.BackHover, ColorTable.Border, ColorTable.InnerBorder, RoundStyle.All, true, false, gradientMode);
                    pressedRect.Inflate(-1, -1);
                    //去掉右边的圆角,看起来要平滑一些...
                    g.SetClip(pressedRect);
                    RenderHelper.RenderBackgroundInternal(g, pressedRect, ColorTable.BackPressed, ColorTable.Border, ColorTable.InnerBorder, RoundStyle.Left, false, false, gradientMode);
                    // ResetClip removes the clip used for the pressed part; it also clears any
                    // clip the caller had set on the Graphics.
                    g.ResetClip();
                    //加一条左边的底线,变得更好看一些...
                    using (Pen pen = new Pen(ColorTable.InnerBorder))
                    {
                        // A vertical InnerBorder line on the splitter's left edge, 2 pixels
                        // shorter at each end, separates the two parts; the hover case draws the
                        // same line.
                        g.DrawLine(pen, splitButton.SplitterBounds.Left, splitButton.SplitterBounds.Top + 2, splitButton.SplitterBounds.Left, splitButton.SplitterBounds.Bottom - 2);
                    }
                    DrawArrow(new ToolStripArrowRenderEventArgs(g, splitButton, splitButton.DropDownButtonBounds, arrowColor, ArrowDirection.Down));//绘制箭头...
                }
                else if (splitButton.Pressed || splitButton.DropDownButtonPressed)
                {
                    // Pressing the dropdown part, or the button as a whole, paints the entire
                    // button in BackPressed with no splitter line.
                    RenderHelper.RenderBackgroundInternal(g, bounds, ColorTable.BackPressed, ColorTable.Border, ColorTable.InnerBorder, RoundStyle.All, true, false, gradientMode);
                    DrawArrow(new ToolStripArrowRenderEventArgs(g, splitButton, splitButton.DropDownButtonBounds, arrowColor, ArrowDirection.Down));//绘制箭头...
                }
                else if (splitButton.Selected)
                {
                    RenderHelper.RenderBackgroundInternal(g, bounds, ColorTable.BackHover, ColorTable.Border, ColorTable.InnerBorder, RoundStyle.All, true, false, gradientMode);
                    using (Pen pen = new Pen(ColorTable.InnerBorder))
                    {
                        g.DrawLine(pen, splitButton.SplitterBounds.Left, splitButton.SplitterBounds.Top + 2, splitButton.SplitterBounds.Left, splitButton.SplitterBounds.Bottom - 2);
                    }
                    DrawArrow(new ToolStripArrowRenderEventArgs(g, splitButton, splitButton.DropDownButtonBounds, arrowColor, ArrowDirection.Down));//绘制箭头...
                }
                else
                {
                    // An idle split button shows only its arrow over the strip background.
                    DrawArrow(new ToolStripArrowRenderEventArgs(g, splitButton, splitButton.DropDownButtonBounds, arrowColor, ArrowDirection.Down));//绘制箭头...
                }
                sMode.Dispose();
            }
            else
            {
                base.OnRenderSplitButtonBackground(e);
            }
        }

        /// <summary>
        /// 绘扩展按钮背景.
        /// </summary>
        /// <param name="e"></param>
        protected override void OnRenderOverflowButtonBackground(ToolStripItemRenderEventArgs e)
        {
            ToolStripItem item = e.Item;
            ToolStrip toolStrip = e.ToolStrip;
            Graphics g = e.Graphics;
            bool rightToLeft = item.RightToLeft == RightToLeft.Yes;
            // This smoothing scope lasts until the explicit Dispose at the end, covering the
            // highlight, the arrow and the bar.
            SmoothingModeGraphics sMode = new SmoothingModeGraphics(g);
            // The highlight strip is painted only when the strip itself is not transparent; the
            // arrow and its bar are drawn in every case.
            if (e.ToolStrip.BackColor != Color.Transparent)
            {
                RenderOverflowBackground(e, rightToLeft);
            }

            bool horizontal = toolStrip.Orientation == Orientation.Horizontal;
            Rectangle dropDownRect = Rectangle.Empty;

            // The arrow box is 10 by 6 pixels, 10 above the bottom, at the left edge for
            // right-to-left and 12 in from the right otherwise. It is then shifted by x (-1 for
            // right-to-left horizontal strips, +1 otherwise) and 1 down. Example: a 16 by 23
            // left-to-right horizontal item gives 5, 14, 10, 6.
            if (rightToLeft)
            {
                dropDownRect = new Rectangle(0, item.Height - 10, 10, 6);
            }
            else
            {
                dropDownRect = new Rectangle(item.Width - 12, item.Height - 10, 10, 6);
            }
            // The arrow points down on horizontal strips and right on vertical ones.
            ArrowDirection arrowDir = horizontal ? ArrowDirection.Down : ArrowDirection.Right;

            int x = rightToLeft && horizontal ? -1 : 1;

            dropDownRect.Offset(x, 1);

            // As for split buttons, only a disabled strip greys the arrow.
            Color arrowColor = toolStrip.Enabled ? ColorTable.Fore : SystemColors.ControlDark;
            using (Brush brush = new SolidBrush(arrowColor))
            {
                 RenderHelper.RenderArrowInternal(g, dropDownRect, arrowDir, brush);
            }
            // Horizontal strips get a 2-pixel bar above the arrow from Right - 8 to Right - 2; in
            // the example that is x 7 to 13 on rows 12 and 13. Vertical strips get a bar along the
            // left edge of the arrow box instead.
            if (horizontal)
            {
                using (Pen pen = new Pen(arrowColor))
                {
                    g.DrawLine(pen, dropDownRect.Right - 8, dropDownRect.Y - 2, dropDownRect.Right - 2, dropDownRect.Y - 2);
                    g.DrawLine(pen, dropDownRect.Right - 8, dropDownRect.Y - 1, dropDownRect.Right - 2, dropDownRect.Y - 1);
                }
            }
            else
            {
                using (Pen pen = new Pen(arrowColor))
                {
                    g.DrawLine(pen, dropDownRect.X, dropDownRect.Y, dropDownRect.X, dropDownRect.Bottom - 1);
                    g.DrawLine(pen, dropDownRect.X, dropDownRect.Y + 1, dropDownRect.X, dropDownRect.Bottom);
                }
            }
            sMode.Dispose();
        }

        /// <summary>
        /// 绘 ToolStrip 左边或者上面的可抓取区域.
        /// </summary>
        /// <param name="e"></param>
        protected override void OnRenderGrip(ToolStripGripRenderEventArgs e)
        {
            // Nothing is drawn when the grip style is not Visible.
            if (e.GripStyle == ToolStripGripStyle.Visible)
            {
                Rectangle grip = e.GripBounds;
                bool vertical = e.GripDisplayStyle == ToolStripGripDisplayStyle.Vertical;
                ToolStrip toolStrip = e.ToolStrip;
                Graphics g = e.Graphics;
                // A vertical grip spans the full width of the affected area. On a MenuStrip taller
                // than wide the grip flips to a horizontal row at the top; otherwise the MenuStrip
                // grip takes the full height. Setting GripMargin here changes the strip's layout
                // property from inside painting, on every paint.
                if (vertical)
                {
                    grip.X = e.AffectedBounds.X;
                    grip.Width = e.AffectedBounds.Width;
                    if (toolStrip is MenuStrip)
                    {
                        if (e.AffectedBounds.Height > e.AffectedBounds.Width)
                        {
                            vertical = false;
                            grip.Y = e.AffectedBounds.Y;
                        }
                        else
                        {
                            toolStrip.GripMargin = new Padding(0, 2, 0, 2);
                            grip.Y = e.AffectedBounds.Y;
                            grip.Height = e.AffectedBounds.Height;
                        }
                    }
                    else
                    {
                        // Strips other than MenuStrip get margins of 2, 2, 4, 2 and a grip moved 1
                        // pixel right and widened by 1.
                        toolStrip.GripMargin = new Padding(2, 2, 4, 2);
                        grip.X += 1;
                        grip.Width += 1;
                    }
                }
                else
                {
                    grip.Y = e.AffectedBounds.Y;
                    grip.Height = e.AffectedBounds.Height;
                }
                // largeDot is false, so the dots are set as single pixels rather than circles,
                // BackNormal inside and Base darkened by 0.3 outside.
                DrawDottedGrip(g, grip, vertical, false, ColorTable.BackNormal, ControlPaint.Dark(ColorTable.Base, 0.3f));
            }
        }

        /// <summary>
        /// 绘 StatusStrip 状态栏的缩放手柄.
        /// </summary>
        /// <param name="e"></param>
        protected override void OnRenderStatusStripSizingGrip(ToolStripRenderEventArgs e)
        {
            // The status strip grip uses the same two colours as the tool strip grip.
            DrawSolidStatusGrip(e.Graphics, e.AffectedBounds, ColorTable.BackNormal, ControlPaint.Dark(ColorTable.Base, 0.3f));
        }

        /// <summary>
        /// 绘分割线.
        /// </summary>
        internal void RenderSeparatorLine(Graphics g, Rectangle rect, Color baseColor, Color backColor, Color shadowColor, bool vertical)
        {
            //绘分割线...
            if (vertical)
            {
                //往上动2个像素,往下动2个像素,变的好看一些...
                rect.Y += 2;
                rect.Height -= 4;
                // The gradient runs top to bottom from baseColor to backColor. Blend factors 1,
                // 0.3, 0, 0.3, 1 at positions 0, 0.2, 0.5, 0.8, 1 give pure backColor at both ends
                // and pure baseColor in the middle, so the line is strongest at its centre.
                using (LinearGradientBrush lgb = new LinearGradientBrush(rect, baseColor, backColor, 90f))
                {
                    Blend blend = new Blend();
                    blend.Positions = new float[] { 0f, 0.2f, 0.5f, 0.8f, 1f };
                    blend.Factors = new float[] { 1f, 0.3f, 0f, 0.3f, 1f };
                    lgb.Blend = blend;
                    using (Pen pen = new Pen(lgb))
                    {
                        // The first line uses the base gradient; LinearColors is then swapped,
                        // keeping the same rectangle and blend, and the brush is assigned to the
                        // pen again before the shadow line is drawn 1 pixel to the right.
                        g.DrawLine(pen, rect.X, rect.Y, rect.X, rect.Bottom);
                        lgb.LinearColors = new Color[] { shadowColor, backColor };
                        pen.Brush = lgb;
                        g.DrawLine(pen, rect.X + 1, rect.Y, rect.X + 1, rect.Bottom);
                    }
                }
            }
            else
            {
                // Horizontal lines use the same symmetric blend with the gradient at 180 degrees,
                // right to left; the shadow line lies 1 pixel below.
                using (LinearGradientBrush lgb = new LinearGradientBrush(rect, baseColor, backColor, 180f))
                {
                    Blend blend = new Blend();
                    blend.Positions = new float[] { 0f, 0.2f, 0.5f, 0.8f, 1f };
                    blend.Factors = new float[] { 1f, 0.3f, 0f, 0.3f, 1f };
                    lgb.Blend = blend;
                    using (Pen pen = new Pen(lgb))
                    {
                        g.DrawLine(pen, rect.X, rect.Y, rect.Right, rect.Y);
                        lgb.LinearColors = new Color[] { shadowColor, backColor };
                        pen.Brush = lgb;
                        g.DrawLine(pen, rect.X, rect.Y + 1, rect.Right, rect.Y + 1);
                    }
                }
            }
        }

        /// <summary>
        /// 绘扩展按钮背景.
        /// </summary>
        internal void RenderOverflowBackground(ToolStripItemRenderEventArgs e, bool rightToLeft)
        {
            Color begin = Color.Empty;
            Graphics g = e.Graphics;
            ToolStrip toolStrip = e.ToolStrip;
            // Expects e.Item to be a ToolStripOverflowButton; its size defines the rectangle
            // everything below is derived from.
            ToolStripOverflowButton item = e.Item as ToolStripOverflowButton;
            Rectangle rt = new Rectangle(Point.Empty, item.Size);
            Rectangle fullSize = rt;
            // dropDown is true whenever the button's current parent is not a MenuStrip, so
            // ordinary toolbars take the extra pixel steps below as well.
            bool dropDown = !(item.GetCurrentParent() is MenuStrip);
            bool horizontal = toolStrip.Orientation == Orientation.Horizontal;
            // The highlight is a 12-pixel strip at the far edge: it starts at width - 11 on
            // horizontal strips and at height - 11 on vertical ones. Example: a 16-pixel-wide
            // button gives X = 5 and width 12; right-to-left mirrors the strip inside the full
            // button rectangle.
            if (horizontal)
            {
                rt.X += rt.Width - 12 + 1;
                rt.Width = 12;
                if (rightToLeft)
                {
                    rt = LayoutUtils.RTLTranslate(rt, fullSize);
                }
            }
            else
            {
                rt.Y = rt.Height - 12 + 1;
                rt.Height = 12;
            }

            //选择状态图片背景.
            if (item.Pressed)
            {
                // Pressed wins over selected; an idle button uses Base.
                begin = ColorTable.BackPressed;
            }
            else if (item.Selected)
            {
                begin = ColorTable.BackHover;
            }
            else
            {
                begin = ColorTable.Base;
            }

            //菜单需要多遮住菜单边框.
            if (dropDown)
            {
                // Before the fill, a 2-pixel Base line is drawn just outside the strip's left edge
                // (right edge for right-to-left), 2 pixels above the strip's height.
                using (Pen pen = new Pen(ColorTable.Base))
                {
                    Point p1 = new Point(rt.Left - 1, rt.Height - 2), p2 = new Point(rt.Left, rt.Height - 2);
                    if (rightToLeft)
                    {
                        p1.X = rt.Right + 1;
                        p2.X = rt.Right;
                    }
                    g.DrawLine(pen, p1, p2);
                }
            }

            LinearGradientMode mode = horizontal ? LinearGradientMode.Vertical : LinearGradientMode.Horizontal;
            // The strip is filled with a gradient from the state colour, square corners, Border as
            // outline and BackNormal as inner border, in the horizontal or vertical direction
            // matching the strip.
            RenderHelper.RenderBackgroundInternal(g, rt, begin, ColorTable.Border, ColorTable.BackNormal, RoundStyle.None, 0, 0.35F, false, false, mode);

            //菜单需要多遮住菜单边框...
            if (dropDown)
            {
                // After the fill, single Base pixels are set beside the strip's top corner, at 2
                // and 1 pixels outside its edge for horizontal strips, or just above its top for
                // vertical ones.
                if (horizontal)
                {
                    using (SolidBrush brush = new SolidBrush(ColorTable.Base))
                    {
                        Point p0 = new Point(rt.X - 2, 0), p1 = new Point(rt.X - 1, 1);
                        if (rightToLeft)
                        {
                            p0.X = rt.Right + 1;
                            p1.X = rt.Right;
                        }
                        g.FillRectangle(brush, p0.X, p0.Y, 1, 1);
                        g.FillRectangle(brush, p1.X, p1.Y, 1, 1);
                    }
                    using (SolidBrush brush = new SolidBrush(ColorTable.Base))
                    {
                        Rectangle rect = new Rectangle(rt.X - 1, 0, 1, 1);
                        if (rightToLeft)
                        {
                            rect.X = rt.Right;
                        }
                        g.FillRectangle(brush, rect);
                    }
                }
                else
                {
                    using (SolidBrush brush = new SolidBrush(ColorTable.Base))
                    {
                        g.FillRectangle(brush, rt.Width - 3, rt.Top - 1, 1, 1);
                        g.FillRectangle(brush, rt.Width - 2, rt.Top - 2, 1, 1);
                    }
                    using (SolidBrush brush = new SolidBrush(ColorTable.Base))
                    {
                        g.FillRectangle(brush, rt.X, rt.Top - 1, 1, 1);
                    }
                }
            }
        }

        /// <summary>
        /// 绘可以拖拽区域, 虚线方式.
        /// </summary>
        /// <param name="g">画板.</param>
        /// <param name="bounds">位置.</param>
        /// <param name="vertical">垂直方向.</param>
        /// <param name="largeDot">大点区域.</param>
        /// <param name="innerColor">里边颜色.</param>
        /// <param name="outerColor">外边颜色.</param>
        private void DrawDottedGrip(Graphics g, Rectangle bounds, bool vertical, bool largeDot, Color innerColor, Color outerColor)
        {
            // Three pixels come off the bottom before the dot positions are worked out.
            bounds.Height -= 3;
            Point pt = new Point(bounds.X, bounds.Y);
            int max;
            Rectangle dot = new Rectangle(0, 0, 2, 2);
            using (new SmoothingModeGraphics(g))
            {
                // Vertical dots go from the bottom up in steps of 4, each y computed as height -
                // (2 + dy) from the height alone. Example: a height of 25 becomes 22 and dots land
                // at y 20, 16, 12, 8 and 4; the loop test then sees 4 and stops. Starting pt.Y at
                // bounds.Y + 8 lets the first test pass.
                if (vertical)
                {
                    max = bounds.Height;
                    pt.Y += 8;
                    int dy = 0;
                    while (pt.Y > 4)
                    {
                        pt.Y = max - (2 + dy);
                        if (largeDot)
                        {
                            dot.Location = pt;
                            DrawCircle(g, dot, outerColor, innerColor);
                        }
                        else
                        {
                            // Each dot is six pixels set through GDI SetPixel: an inner-colour
                            // pixel with outer-colour pixels right of it and below it, repeated 3
                            // pixels further right. The device context is taken and released for
                            // every dot, since g cannot be drawn on while its handle is held.
                            int innerTranslateColor = ColorTranslator.ToWin32(innerColor);
                            int outerTranslateColor = ColorTranslator.ToWin32(outerColor);
                            IntPtr dc = g.GetHdc();
                            NativeMethods.SetPixel(dc, pt.X, pt.Y, innerTranslateColor);
                            NativeMethods.SetPixel(dc, pt.X + 1, pt.Y, outerTranslateColor);
                            NativeMethods.SetPixel(dc, pt.X, pt.Y + 1, outerTranslateColor);
                            NativeMethods.SetPixel(dc, pt.X + 3, pt.Y, innerTranslateColor);
                            NativeMethods.SetPixel(dc, pt.X + 4, pt.Y, outerTranslateColor);
                            NativeMethods.SetPixel(dc, pt.X + 3, pt.Y + 1, outerTranslateColor);
                            g.ReleaseHdc(dc);
                        }
                        dy += 4;
                    }
                }
                else
                {
                    // Horizontal dots run from the right end leftward in steps of 4 after the
                    // bounds lose 2 pixels on each side; x is computed as width - (2 + dx), and
                    // the loop stops once a computed x is no longer positive. Example: a narrowed
                    // width of 20 gives x 17, 13, 9, 5, 1.
                    bounds.Inflate(-2, 0);
                    max = bounds.Width;
                    pt.X += 2;
                    int dx = 1;
                    while (pt.X > 0)
                    {
                        pt.X = max - (2 + dx);
                        if (largeDot)
                        {
                            dot.Location = pt;
                            DrawCircle(g, dot, outerColor, innerColor);
                        }
                        else
                        {
                            int innerTranslateColor = ColorTranslator.ToWin32(innerColor);
                            int outerTranslateColor = ColorTranslator.ToWin32(outerColor);
                            IntPtr dc = g.GetHdc();
                            NativeMethods.SetPixel(dc, pt.X, pt.Y, innerTranslateColor);
                            NativeMethods.SetPixel(dc, pt.X + 1, pt.Y, outerTranslateColor);
                            NativeMethods.SetPixel(dc, pt.X, pt.Y + 1, outerTranslateColor);
                            NativeMethods.SetPixel(dc, pt.X + 3, pt.Y, innerTranslateColor);
                            NativeMethods.SetPixel(dc, pt.X + 4, pt.Y, outerTranslateColor);
                            NativeMethods.SetPixel(dc, pt.X + 3, pt.Y + 1, outerTranslateColor);
                            g.ReleaseHdc(dc);
                        }
                        dx += 4;
                    }
                }
            }
        }

        /// <summary>
        /// 绘圆角.
        /// </summary>
        /// <param name="g">画板.</param>
        /// <param name="bounds">位置.</param>
        /// <param name="borderColor">边线颜色.</param>
        /// <param name="fillColor">填充颜色.</param>
        private void DrawCircle(Graphics g, Rectangle bounds, Color borderColor, Color fillColor)
        {
            // The outline is stroked first and the same ellipse then filled, so the fill covers
            // the inner half of the stroke and only its outer half shows as the border.
            using (GraphicsPath path = new GraphicsPath())
            {
                path.AddEllipse(bounds);
                path.CloseFigure();
                using (Pen pen = new Pen(borderColor))
                {
                    g.DrawPath(pen, path);
                }
                using (SolidBrush brush = new SolidBrush(fillColor))
                {
                    g.FillPath(brush, path);
                }
            }
        }

        /// <summary>
        /// 绘可以拖拽区域, 虚线方式.
        /// </summary>
        /// <param name="g">画板.</param>
        /// <param name="bounds">位置.</param>
        /// <param name="innerColor">里边颜色.</param>
        /// <param name="outerColor">外边颜色.</param>
        private void DrawDottedStatusGrip(Graphics g, Rectangle bounds, Color innerColor, Color outerColor)
        {
            // Six 2-pixel dots form a triangle in the bottom-right corner: a row at width - 17, -
            // 12 and - 7 on height - 8, two above the rightmost at height - 13 and - 18, and one
            // at width - 12, height - 13. Positions use the width and height only, not X and Y.
            Rectangle gripBox = new Rectangle(0, 0, 2, 2);
            gripBox.X = bounds.Width - 17;
            gripBox.Y = bounds.Height - 8;
            using (new SmoothingModeGraphics(g))
            {
                DrawCircle(g, gripBox, outerColor, innerColor);

                gripBox.X = bounds.Width - 12;

                DrawCircle(g, gripBox, outerColor, innerColor);

                gripBox.X = bounds.Width - 7;

                DrawCircle(g, gripBox, outerColor, innerColor);

                gripBox.Y = bounds.Height - 13;

                DrawCircle(g, gripBox, outerColor, innerColor);

                gripBox.Y = bounds.Height - 18;

                DrawCircle(g, gripBox, outerColor, innerColor);

                gripBox.Y = bounds.Height - 13;
                gripBox.X = bounds.Width - 12;

                DrawCircle(g, gripBox, outerColor, innerColor);
            }
        }

        /// <summary>
        /// 绘可以拖拽区域, 实线方式.
        /// </summary>
        /// <param name="g">画板.</param>
        /// <param name="bounds">位置.</param>
        /// <param name="innerColor">里边颜色.</param>
        /// <param name="outerColor">外边颜色.</param>
        private void DrawSolidStatusGrip(Graphics g, Rectangle bounds, Color innerColor, Color outerColor)
        {
            using (new SmoothingModeGraphics(g))
            {
                using (Pen pen1 = new Pen(innerColor), pen2 = new Pen(outerColor))
                {
                    // Five pairs of diagonal lines run from the bottom edge up to the right edge,
                    // each pair one pixel apart with the outer colour first, each pair 2 pixels
                    // shorter than the last. Example: for 22 by 22 bounds the first line goes from
                    // 8,16 to 18,6 and the last from 17,16 to 18,15.
                    g.DrawLine(pen2, new Point(bounds.Width - 14, bounds.Height - 6), new Point(bounds.Width - 4, bounds.Height - 16));
                    g.DrawLine(pen1, new Point(bounds.Width - 13, bounds.Height - 6), new Point(bounds.Width - 4, bounds.Height - 15));

                    g.DrawLine(pen2, new Point(bounds.Width - 12, bounds.Height - 6), new Point(bounds.Width - 4, bounds.Height - 14));
                    g.DrawLine(pen1, new Point(bounds.Width - 11, bounds.Height - 6), new Point(bounds.Width - 4, bounds.Height - 13));

                    g.DrawLine(pen2, new Point(bounds.Width - 10, bounds.Height - 6), new Point(bounds.Width - 4, bounds.Height - 12));
                    g.DrawLine(pen1, new Point(bounds.Width - 9, bounds.Height - 6), new Point(bounds.Width - 4, bounds.Height - 11));

                    g.DrawLine(pen2, new Point(bounds.Width - 8, bounds.Height - 6), new Point(bounds.Width - 4, bounds.Height - 10));
                    g.DrawLine(pen1, new Point(bounds.Width - 7, bounds.Height - 6), new Point(bounds.Width - 4, bounds.Height - 9));

                    g.DrawLine(pen2, new Point(bounds.Width - 6, bounds.Height - 6), new Point(bounds.Width - 4, bounds.Height - 8));
                    g.DrawLine(pen1, new Point(bounds.Width - 5, bounds.Height - 6), new Point(bounds.Width - 4, bounds.Height - 7));
                }
            }
        }

        /// <summary>
        /// Decides whether a dropdown reserves the logo strip: true for a dropdown opened by an
        /// item that sits on a MenuStrip, or for any ContextMenuStrip; submenus of menu items get
        /// false. Every caller here passes a strip already known to be a ToolStripDropDown.
        /// </summary>
        internal bool NeedDrawLogo(ToolStrip toolStrip)
        {
            ToolStripDropDown dropDown = toolStrip as ToolStripDropDown;
            return (dropDown.OwnerItem != null && dropDown.OwnerItem.Owner is MenuStrip) || toolStrip is ContextMenuStrip;
        }
        #endregion

        #region SkinForm 绘统率器
        /// <summary>
        /// 创建窗体显示区域.
        /// </summary>
        /// <param name="form">皮肤窗体.</param>
        /// <returns>产生的窗体区域.</returns>
        public override Region CreateSkinFormRegion(SkinForm form)
        {
            // The region comes from the rounded outline of the whole form; the path is also
            // widened by a 1-pixel pen and added, so pixels under the border stroke stay inside
            // the region. If widening throws, the exception is swallowed and the plain path region
            // is returned. The caller owns the returned Region.
            Rectangle rect = new Rectangle(Point.Empty, form.Size);
            using (GraphicsPath path = GraphicsPathHelper.CreatePath(rect, form.Radius, form.RoundStyle, true))
            {
                Region region = new Region(path);
                try
                {
                    path.Widen(Pens.Black);
                    region.Union(path);
                }
                catch
                {
                    //绘制区域出现问题.
                }
                return region;
            }
        }

        /// <summary>
        /// 对皮肤窗体初始化.
        /// </summary>
        /// <param name="form">皮肤窗体.</param>
        public override void InitSkinForm(SkinForm form)
        {
            // Dialog forms take BackNormal and other forms Back; both take Fore as their text
            // colour.
            if (form is DialogSkinForm)
            {
                form.BackColor = ColorTable.BackNormal;
            }
            else
            {
                form.BackColor = ColorTable.Back;
            }
            form.ForeColor = ColorTable.Fore;
        }

        /// <summary>
        /// 绘皮肤窗体.
        /// </summary>
        /// <param name="e">事件数据.</param>
        protected override void OnRenderSkinForm(SkinFormRenderEventArgs e)
        {
            Graphics g = e.Graphics;
            Rectangle clip = e.ClipRectangle;
            Rectangle caption = clip;
            SkinForm form = e.SkinForm;

            // Dialogs get a flat fill, a caption gradient, the border and two lines under the
            // caption; other forms get the Back fill, a caption gloss and the border. A dialog
            // draws the size grip unless the style is Hide, other forms only when it is Show.
            if (form is DialogSkinForm)
            {
                // The caption shares the clip's top-left corner and width, with the form's caption
                // height.
                caption.Height = form.CaptionHeight;
                //绘制透明的框架...
                using (new SmoothingModeGraphics(g))
                {
                    using (SolidBrush brush = new SolidBrush(ColorTable.BackNormal))
                    {
                        // The whole clip is filled first, so the caption gradient and border lie
                        // over a uniform BackNormal.
                        g.FillRectangle(brush, clip);
                    }

                    // The gradient goes from CaptionActive at the top toward white; factors 0.6,
                    // 0.2, 0.3 are the white share, so the caption is lightest at its top edge and
                    // most strongly coloured at its middle.
                    using (LinearGradientBrush lgb = new LinearGradientBrush(caption, ColorTable.CaptionActive, Color.White, LinearGradientMode.Vertical))
                    {
                        Blend blend = new Blend();
                        blend.Positions = new float[] { 0F, 0.5F, 1F };
                        blend.Factors = new float[] { 0.6F, 0.2F, 0.3F };
                        lgb.Blend = blend;
                        g.FillRectangle(lgb, caption);
                    }

                    if (form.SizeGripStyle != SizeGripStyle.Hide)
                    {
                        DrawSizeGrip(g, form, clip);
                    }
                    // The border is drawn after the fills and the grip, so it lies on top of them
                    // at the edges.
                    DrawSkinFormBorder(g, clip, form.RoundStyle, form.Radius);

                    using (Pen pen = new Pen(ColorTable.FormInnerBorder))
                    {
                        //绘制 windows xp 阴影样式的边线...
                        g.DrawLine(pen, caption.X + 1, caption.Bottom - 2, caption.Right - 2, caption.Bottom - 2);
                        // The line under the caption uses FormInnerBorder one row above a
                        // FormBorder row, both inset 1 pixel from the sides.
                        pen.Color = ColorTable.FormBorder;
                        g.DrawLine(pen, caption.X + 1, caption.Bottom - 1, caption.Right - 2, caption.Bottom - 1);
                    }
                }
            }
            else
            {
                caption.Height = form.CaptionHeight;

                using (SmoothingModeGraphics sMode = new SmoothingModeGraphics(g))
                {
                    //绘制窗体边框...
                    using (SolidBrush brush = new SolidBrush(ColorTable.Back))
                    {
                        g.FillRectangle(brush, clip);
                    }

                    if (form.SizeGripStyle == SizeGripStyle.Show)
                    {
                        DrawSizeGrip(g, form, clip);
                    }

                    // The caption gloss comes after the fill and before the border.
                    DrawCaptionBackground(g, caption, form.Actived);
                    DrawSkinFormBorder(g, clip, form.RoundStyle, form.Radius);
                }
            }
        }

        /// <summary>
        /// 绘标题区域.
        /// <param name="g">画板.</param>
        /// <param name="captionRect">标题区域的范围.</param>
        /// <param name="active">是否活动状态.</param>
        /// </summary>
        protected void DrawCaptionBackground(Graphics g, Rectangle captionRect, bool active)
        {
            // Only the upper half of the caption gets the gloss, white at alpha 150 fading to
            // transparent downward. Example: a 30-pixel caption gets a 15-pixel gloss.
            captionRect.Height /= 2;

            using (LinearGradientBrush lgb = new LinearGradientBrush(captionRect, Color.FromArgb(150, Color.White), Color.Transparent, LinearGradientMode.Vertical))
            {
                g.FillRectangle(lgb, captionRect);
            }
        }

        /// <summary>
        /// 绘窗体边框.
        /// <param name="g">画板.</param>
        /// <param name="rect">边线范围.</param>
        /// <param name="roundStyle">圆角样式.</param>
        /// <param name="radius">边线半径.</param>
        /// </summary>
        protected void DrawSkinFormBorder(Graphics g, Rectangle rect, RoundStyle roundStyle, int radius)
        {
            // Width and height lose one pixel so the stroked outline falls on the last row and
            // column of the rectangle rather than just beyond it.
            rect.Width -= 1;
            rect.Height -= 1;
            using (GraphicsPath borderPath = GraphicsPathHelper.CreatePath(rect, radius, roundStyle, false))
            {
                using (Pen pen = new Pen(ColorTable.FormBorder))
                {
                    try
                    {
                        // Widening with the pen makes the outer border thicker; a failure there is
                        // ignored and the path is stroked as it was.
                        borderPath.Widen(pen);
                    }
                    catch
                    {
                        //绘制区域出现问题.
                    }
                    g.DrawPath(pen, borderPath);
                }
            }
            // The inner border is a second path 1 pixel further in, stroked with FormInnerBorder.
            rect.Inflate(-1, -1);
            using (GraphicsPath path = GraphicsPathHelper.CreatePath(rect, radius, roundStyle, false))
            {
                using (Pen pen = new Pen(ColorTable.FormInnerBorder))
                {
                    g.DrawPath(pen, path);
                }
            }
        }

        /// <summary>
        /// 绘窗体右下角的缩放手柄.
        /// <param name="g">画板.</param>
        /// <param name="form">皮肤窗体.</param>
        /// <param name="rect">窗体范围.</param>
        /// </summary>
        protected void DrawSizeGrip(Graphics g, SkinForm form, Rectangle rect)
        {
            // Three diagonal grip lines are drawn in Separator at offsets 0, 3 and 7 from the
            // corner, then repeated in SeparatorShadow with the start 1 pixel right and the end 1
            // pixel lower. Example: right 300, bottom 200 and BorderWidth 4 give a first line from
            // 293,195 to 295,193 and a third from 286,195 to 295,186.
            Point start = new Point(rect.Right - form.BorderWidth - 3, rect.Bottom - form.BorderWidth - 1);
            Point end = new Point(rect.Right - form.BorderWidth - 1, rect.Bottom - form.BorderWidth - 3);
            using (Pen pen = new Pen(ColorTable.Separator))
            {
                g.DrawLine(pen, start, end);
                g.DrawLine(pen, start.X - 3, start.Y, end.X, end.Y - 3);
                g.DrawLine(pen, start.X - 7, start.Y, end.X, end.Y - 7);
                start.X += 1;
                end.Y += 1;
                pen.Color = ColorTable.SeparatorShadow;
                g.DrawLine(pen, start, end);
                g.DrawLine(pen, start.X - 3, start.Y, end.X, end.Y - 3);
                g.DrawLine(pen, start.X - 7, start.Y, end.X, end.Y - 7);
            }
        }

        /// <summary>
        /// 绘皮肤窗体内控件.
        /// </summary>
        /// <param name="e">事件参数.</param>
        protected override void OnRenderFormWndlessControl(FormWndlessControlRenderEventArgs e)
        {
            FormWndlessControl control = e.WndlessControl;
            Graphics g = e.Graphics;
            Rectangle clip = e.ClipRectangle;
            // The parent is expected to be a SkinForm; its Actived flag is read at once and passed
            // to the box glyph methods.
            SkinForm form = control.Parent as SkinForm;
            bool active = form.Actived;
            // Dispatch is by the runtime type's simple name, so a control whose type has another
            // name, including a derived type, falls to the default case and nothing is drawn.
            switch (control.GetType().Name)
            {
                default:
                    break;
                case "FormWndlessImage":
                    FormWndlessImage pictureBox = control as FormWndlessImage;
                    // Image controls draw nothing without an image; with MakeTransparent set, the
                    // Transparent colour is passed to RenderHelper as well.
                    if (pictureBox.Image != null)
                    {
                        if (pictureBox.MakeTransparent)
                        {
                            RenderHelper.RenderImage(g, pictureBox.Image, clip, pictureBox.Transparent);
                        }
                        else
                        {
                            RenderHelper.RenderImage(g, pictureBox.Image, clip);
                        }
                    }
                    break;
                case "FormWndlessAvatar":

                    // The avatar frame is three rounded outlines, each 1 pixel inside the last, in
                    // BackHover, BackPressed and InnerBorder; clip is left inset by 2 afterwards.
                    using (new SmoothingModeGraphics(g))
                    {
                        using (GraphicsPath path = GraphicsPathHelper.CreatePath(clip, 8, RoundStyle.All, false))
                        {
                            using (Pen pen = new Pen(ColorTable.BackHover))
                            {
                                g.DrawPath(pen, path);
                            }
                        }
                        clip.Inflate(-1, -1);
                        using (GraphicsPath path = GraphicsPathHelper.CreatePath(clip, 8, RoundStyle.All, false))
                        {
                            using (Pen pen = new Pen(ColorTable.BackPressed))
                            {
                                g.DrawPath(pen, path);
                            }
                        }
                        clip.Inflate(-1, -1);
                        using (GraphicsPath path = GraphicsPathHelper.CreatePath(clip, 8, RoundStyle.All, false))
                        {
                            using (Pen pen = new Pen(ColorTable.InnerBorder))
                            {
                                g.DrawPath(pen, path);
                            }
                        }
                    }
                    // The avatar image is optional; without one only the frame is drawn.
                    FormWndlessAvatar avatar = control as FormWndlessAvatar;
                    if (avatar.Image != null)
                    {
                        // The image goes 2 more pixels inside the innermost frame, 4 from the
                        // control edge, and is clipped to a rounded path of radius 8; ResetClip
                        // afterwards clears the clip entirely.
                        clip.Inflate(-2, -2);
                        using (GraphicsPath path = GraphicsPathHelper.CreatePath(clip, 8, RoundStyle.All, false))
                        {
                            g.SetClip(path);
                        }
                        using (new SmoothingModeGraphics(g))
                        {
                            if (avatar.MakeTransparent)
                            {
                                RenderHelper.RenderImage(g, avatar.Image, clip, avatar.Transparent);
                            }
                            else
                            {
                                RenderHelper.RenderImage(g, avatar.Image, clip);
                            }

                        }
                        g.ResetClip();
                    }
                    break;
                case "FormWndlessLabel":
                    FormWndlessLabel label = control as FormWndlessLabel;
                    // Labels are drawn as Fore text with a BackNormal glow, passing 6 as the glow
                    // size.
                    RenderHelper.RenderGlowText(g, clip, label.Text, label.Font, ColorTable.Fore, TextFormatHelper.GetStringFormat(label.TextAlign), ColorTable.BackNormal, 6);
                    break;
                case "FormWndlessLinkLabel":
                    FormWndlessLinkLabel linkLabel = control as FormWndlessLinkLabel;
                    Font font = linkLabel.Font;
                    bool useNewFont = false;
                    // Any state other than Normal underlines the link; the underlined font is
                    // created here and disposed after drawing, while the control's own font is
                    // left alone.
                    if (linkLabel.ControlState != ControlState.Normal)
                    {
                        font = new Font(font, font.Style | FontStyle.Underline);
                        useNewFont = true;
                    }
                    // The text goes through OnRenderText with Fore and flags derived from the
                    // alignment; the using block disposes the event data.
                    TextRenderEventArgs args = new TextRenderEventArgs(g, linkLabel.Text, ColorTable.Fore, font, TextFormatHelper.GetTextFormat(linkLabel.TextAlign), clip);
                    using (args)
                    {
                        OnRenderText(args);
                    }
                    if (useNewFont)
                    {
                        font.Dispose();
                    }
                    break;
                case "FormWndlessBoxButton":
                    FormWndlessBoxButton boxButton = control as FormWndlessBoxButton;
                    ControlState state = boxButton.ControlState;
                    // The background comes first, then the glyph for the box style, then the
                    // border; the colour select box gets neither background nor border.
                    RenderBoxBackground(g, clip, state, boxButton.BoxStyle, boxButton.BoxOrder);
                    switch (boxButton.BoxStyle)
                    {
                        case ControlBoxStyle.Minimize:
                            RenderMinimizeBox(g, clip, state, active);
                            break;
                        case ControlBoxStyle.Maximize:
                            // Maximize and Restore share RenderMaximizeBox and differ only in the
                            // last argument.
                            RenderMaximizeBox(g, clip, state, active, false);
                            break;
                        case ControlBoxStyle.Restore:
                            RenderMaximizeBox(g, clip, state, active, true);
                            break;
                        case ControlBoxStyle.Close:
                            RenderCloseBox(g, clip, state, active);
                            break;
                        case ControlBoxStyle.ColorSelect:
                            RenderColorSelectBox(g, clip);
                            break;
                    }

                    if (boxButton.BoxStyle != ControlBoxStyle.ColorSelect)
                    {
                        using (new SmoothingModeGraphics(g))
                        {
                            RenderBoxBorder(g, clip, boxButton.BoxOrder);
                        }
                    }

                    break;
                case "FormWndlessHelpButton":
                    FormWndlessHelpButton helpButton = control as FormWndlessHelpButton;
                    // Help controls draw only when their BoxStyle is Help; any other style returns
                    // from the whole method.
                    if (helpButton.BoxStyle != ControlBoxStyle.Help)
                    {
                        return;
                    }
                    RenderHelpBox(g, clip, helpButton.Text, helpButton.Font, helpButton.ControlState, active);
                    break;
                case "FormWndlessLinkStringLabel":
                    FormWndlessLinkStringLabel linkStringLabel = control as FormWndlessLinkStringLabel;
                    Font textFont = linkStringLabel.Font;
                    Font linkFont = linkStringLabel.LinkFont;
                    TextFormatFlags flags = TextFormatFlags.VerticalCenter | TextFormatFlags.WordEllipsis;
                    // Each segment keeps its own precomputed rectangle; segments are cut at the
                    // clip's right edge and skipped once nothing is left. Example: with clip.Right
                    // 100, a segment at X 90 and width 30 is cut to width 10, and one at X 120
                    // becomes width 0 and is skipped.
                    foreach (Zalteno.Controls.Core.LinkStringInfo info in linkStringLabel.LinkString.LinkStringInfos)
                    {
                        Rectangle rect = info.Rect;
                        if (rect.X > clip.Right)
                        {
                            rect.X = clip.Right;
                            rect.Width = 0;
                        }
                        else if (rect.Right > clip.Right)
                        {
                            rect.Width = clip.Right - rect.X;
                        }
                        if (rect.Width > 0)
                        {
                            if (info.IsLink)
                            {
                                // Link segments use LinkText and the link font; plain segments use
                                // Fore and the normal font.
                                OnRenderText(new TextRenderEventArgs(g, info.Text, ColorTable.LinkText, linkFont, flags, rect));
                            }
                            else
                            {
                                OnRenderText(new TextRenderEventArgs(g, info.Text, ColorTable.Fore, textFont, flags, rect));
                            }
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// 绘窗体中的最小化按钮.
        /// <param name="g">画板.</param>
        /// <param name="rect">按钮范围.</param>
        /// <param name="state">当前的状态(渲染用).</param>
        /// <param name="active">是否活动状态.</param>
        /// </summary>
        protected void RenderMinimizeBox(Graphics g, Rectangle rect, ControlState state, bool active)
        {
            // The minimize glyph is a white 10 by 3 bar starting at the centre line and extending
            // downward, outlined in BoxButtonBorder.
            Color fillColor = Color.White;
            using (GraphicsPath path = CreateMinimizeFlagPath(rect))
            {
                using (SolidBrush brush = new SolidBrush(fillColor))
                {
                    g.FillPath(brush, path);
                }
                using (Pen pen = new Pen(ColorTable.BoxButtonBorder))
                {
                    g.DrawPath(pen, path);
                }
            }
        }

        /// <summary>
        /// 绘窗体中的最大化按钮.
        /// <param name="g">画板.</param>
        /// <param name="rect">按钮范围.</param>
        /// <param name="state">当前的状态(渲染用).</param>
        /// <param name="active">是否活动状态.</param>
        /// <param name="maximize">是否最大化.</param>
        /// </summary>
        protected void RenderMaximizeBox(Graphics g, Rectangle rect, ControlState state, bool active, bool maximize)
        {
            // maximize false draws the single-window glyph; true draws the overlapping windows
            // used for the restore style.
            Color fillColor = Color.White;
            using (new SmoothingModeGraphics(g))
            {
                using (GraphicsPath path = CreateMaximizeFlagPath(rect, maximize))
                {
                    using (SolidBrush brush = new SolidBrush(fillColor))
                    {
                        g.FillPath(brush, path);
                    }
                    using (Pen pen = new Pen(ColorTable.BoxButtonBorder))
                    {
                        g.DrawPath(pen, path);
                    }
                }
            }
        }

        /// <summary>
        /// 绘窗体中的关闭按钮.
        /// <param name="g">画板.</param>
        /// <param name="rect">按钮范围.</param>
        /// <param name="state">当前的状态(渲染用).</param>
        /// <param name="active">是否活动状态.</param>
        /// </summary>
        protected void RenderCloseBox(Graphics g, Rectangle rect, ControlState state, bool active)
        {
            // The close glyph is a white X shape outlined in BoxButtonBorder under anti-aliasing.
            Color fillColor = Color.White;
            using (new SmoothingModeGraphics(g))
            {
                using (GraphicsPath path = CreateCloseFlagPath(rect))
                {
                    using (SolidBrush brush = new SolidBrush(fillColor))
                    {
                        g.FillPath(brush, path);
                    }
                    using (Pen pen = new Pen(ColorTable.BoxButtonBorder))
                    {
                        g.DrawPath(pen, path);
                    }
                }
            }
        }

        /// <summary>
        /// 绘窗体中的帮助按钮.
        /// <param name="g">画板.</param>
        /// <param name="rect">按钮范围.</param>
        /// <param name="text">按钮文本.</param>
        /// <param name="font">按钮字体.</param>
        /// <param name="controlState">控件状态.</param>
        /// <param name="activated">是否活动状态.</param>
        /// </summary>
        private void RenderHelpBox(Graphics g, Rectangle rect, string text, Font font, ControlState controlState, bool activated)
        {
            // Glyph colour follows the state: ControlBoxPressed when pressed, ControlBoxHover on
            // hover, otherwise Fore.
            Color color = ColorTable.Fore;
            if (controlState == ControlState.Pressed)
            {
                color = ColorTable.ControlBoxPressed;
            }
            else if (controlState == ControlState.Hover)
            {
                color = ColorTable.ControlBoxHover;
            }

            Rectangle textRect = rect;
            // With text, the caption text is drawn first at its measured width starting 2 pixels
            // in, and the glyph area becomes a 14-pixel box right after it; without text the glyph
            // is centred in the whole rectangle.
            if (!string.IsNullOrEmpty(text))
            {
                Rectangle tr = rect;
                // The width comes from TextRenderer, the same API family that DrawText uses, so
                // the glyph box starts where the drawn text ends.
                Size size = TextRenderer.MeasureText(text, font);
                tr.X += 2;
                tr.Width = size.Width;
                DrawText(new TextRenderEventArgs(g, text, ColorTable.CaptionText, font, TextFormatFlags.VerticalCenter, tr));
                textRect.X = tr.Right;
                textRect.Width = 14;
            }

            Point pt = new Point(textRect.Left + textRect.Width / 2, textRect.Top + textRect.Height / 2);

            Point[] points = new Point[] { new Point(pt.X - 5, pt.Y), new Point(pt.X + 5, pt.Y), new Point(pt.X, pt.Y + 5) };

            using (new SmoothingModeGraphics(g))
            {
                using (SolidBrush brush = new SolidBrush(color))
                {
                    g.FillPolygon(brush, points);
                }

                using (Pen pen = new Pen(color))
                {
                    g.DrawLine(pen, pt.X - 4, pt.Y - 2, pt.X + 4, pt.Y - 2);
                    pen.Color = ColorTable.BoxButtonBorder;
                    g.DrawPolygon(pen, points);
                    g.DrawLine(pen, pt.X - 4, pt.Y - 3, pt.X + 4, pt.Y - 3);
                }
            }
        }

        /// <summary>
        /// 绘窗体中的颜色选择按钮(关于对话框中使用).
        /// <param name="g">画板.</param>
        /// <param name="rect">按钮范围.</param>
        /// </summary>
        protected void RenderColorSelectBox(Graphics g, Rectangle rect)
        {
            // The wheel starts at hue 0 with full saturation and luminance 0.8.
            HSLColor hsl = new HSLColor(0, 1, 0.8);      //hsl颜色...
            // The centre uses floating-point halves, so an odd-sized rectangle centres on a half
            // pixel.
            PointF center = new PointF(rect.X + rect.Width / 2f, rect.Y + rect.Height / 2f);    //颜色块...
            RectangleF selRect = new RectangleF(center.X - 6, center.Y - 6, 12, 12);           //选择块...
            // The Graphics state is saved before the clip is set and restored after the wedges,
            // which removes the elliptical clip together with any other setting changed in
            // between.
            GraphicsState state = g.Save();
            //指定裁剪区域...
            using (GraphicsPath path = new GraphicsPath())
            {
                path.AddEllipse(selRect);
                g.SetClip(path);
            }
            //魔法般的三角函数.
            //绘三角形块颜色,而且每个三角形颜色都不一样,例如 0, 1, 2, 3 几个三角形颜色可能都不一样...
            PointF[] pts = new PointF[3];
            pts[0] = center;
            // Three hundred sixty one-degree wedges of radius 8 fill from the centre, each one hue
            // further on; the 12-pixel clip trims them to a circle of radius 6. The y term
            // subtracts the sine, so angles increase counter-clockwise on screen.
            for (int i = 0; i < 360; i++)
            {
                double rad = i / 180.0 * Math.PI;
                pts[1] = new PointF(center.X + (float)(8 * Math.Cos(rad)), center.Y - (float)(8 * Math.Sin(rad)));
                rad = (i + 1) / 180.0 * Math.PI;
                pts[2] = new PointF(center.X + (float)(8 * Math.Cos(rad)), center.Y - (float)(8 * Math.Sin(rad)));
                using (SolidBrush brush = new SolidBrush(hsl.Color))
                {
                    g.FillPolygon(brush, pts);
                    hsl.Hue++;
                    brush.Color = hsl.Color;
                }
            }
            g.Restore(state);
            using (new SmoothingModeGraphics(g))
            {
                // The border ellipse is drawn after the state is restored, so it is not clipped.
                using (Pen pen = new Pen(ColorTable.Border))
                {
                    g.DrawEllipse(pen, selRect);
                }
            }
        }
        #endregion

        #region PanelEx 绘统率器
        /// <summary>
        /// 绘 PanelEx 的边线.
        /// </summary>
        /// <param name="e">事件数据.</param>
        protected override void OnRenderPanelBorder(PanelBorderRenderEventArgs e)
        {
            // Panel borders follow the panel's own round style and radius, drawn in Border under
            // anti-aliasing.
            PanelBase panel = e.Panel;
            Graphics g = e.Graphics;
            Rectangle clip = e.ClipRectangle;
            using (new SmoothingModeGraphics(g))
            {
                RenderHelper.RenderBorder(g, clip, ColorTable.Border, panel.RoundStyle, panel.Radius);
            }
        }

        /// <summary>
        /// 绘 PanelEx 的背景.
        /// </summary>
        /// <param name="e">事件数据.</param>
        protected override void OnRenderPanelBackground(PanelBackgroundRenderEventArgs e)
        {
            Graphics g = e.Graphics;
            Rectangle clip = e.ClipRectangle;
            Color begin = ColorTable.Base;
            Color end = Color.White;

            #region 绘统一的背景.
            // The background runs from Base at the top toward white, the white share rising from
            // 20 to 70 percent; a Base line is then drawn on the last pixel column.
            using (LinearGradientBrush lgb = new LinearGradientBrush(clip, begin, end, LinearGradientMode.Vertical))
            {
                Blend blend = new Blend()
                {
                    Positions = new float[] { 0F, 0.2F, 0.3F, 1F },
                    Factors = new float[] { 0.2F, 0.4F, 0.5F, 0.7F }
                };
                lgb.Blend = blend;
                g.FillRectangle(lgb, clip);
            }
            using (Pen pen = new Pen(ColorTable.Base))
            {
                g.DrawLine(pen, clip.Right - 1, clip.Top, clip.Right - 1, clip.Bottom - 1);
            }
            #endregion
        }
        #endregion

        #region TrackBarEx 统率器
        /// <summary>
        /// 绘背景区域.
        /// <param name="e">事件参数.</param>
        /// </summary>
        protected override void OnRenderTrackBarExBackground(PaintEventArgs e)
        {
        }

        /// <summary>
        /// 绘 Track 区域.
        /// <param name="e">事件参数.</param>
        /// </summary>
        protected override void OnRenderTrackBarExTrack(TrackBarExTrackRenderEventArgs e)
        {
            Graphics g = e.Graphics;
            Rectangle rect = e.TrackRect;
            TrackBarEx trackBar = e.TrackBar;
            bool horizontal = trackBar.Orientation == Orientation.Horizontal;
            // The track grows by 1 pixel on each side across its thickness before any style draws
            // it.
            if (horizontal)
            {
                rect.Inflate(0, 1);
            }
            else
            {
                rect.Inflate(1, 0);
            }
            using (new SmoothingModeGraphics(g))
            {
                // Each TrackBarStyle has its own track painter; Media also needs the thumb
                // rectangle to know how far to fill. A style not listed draws no track.
                switch (trackBar.TrackBarStyle)
                {
                    case TrackBarStyle.Default:
                        DrawDefaultTrack(g, rect, horizontal);
                        break;
                    case TrackBarStyle.Luminance:
                        DrawLuminanceTrack(g, rect, horizontal);
                        break;
                    case TrackBarStyle.Hue:
                        DrawHueTrack(g, rect, horizontal);
                        break;
                    case TrackBarStyle.Saturation:
                        DrawSaturationTrack(g, rect, horizontal);
                        break;
                    case TrackBarStyle.Opacity:
                        DrawOpacityTrack(g, rect, horizontal);
                        break;
                    case TrackBarStyle.Media:
                        DrawMediaTrack(g, rect, e.ThumbRect, horizontal);
                        break;
                }
            }
        }

        /// <summary>
        /// 绘 Tick 区域.
        /// <param name="e">事件参数.</param>
        /// </summary>
        protected override void OnRenderTrackBarExTick(TrackBarExTickRenderEventArgs e)
        {
            Graphics g = e.Graphics;
            Rectangle rect = e.TrackRect;
            TrackBarEx trackBar = e.TrackBar;
            bool horizontal = trackBar.Orientation == Orientation.Horizontal;
            int beginEdge = 0;//开始边.
            int endEdge = 0;//结束边.
            // both depends only on the tick style and decides whether each tick is drawn a second
            // time at endEdge.
            bool both = trackBar.TickStyle == TickStyle.Both;
            // Tick rows lie 15 pixels before the track's leading edge or 13 pixels past its
            // trailing edge; for Both, beginEdge holds the first row and endEdge the second.
            if (horizontal)
            {
                switch (trackBar.TickStyle)
                {
                    case TickStyle.TopLeft:
                        beginEdge = rect.Top - 15;
                        break;
                    case TickStyle.BottomRight:
                        beginEdge = rect.Bottom + 13;
                        break;
                    case TickStyle.Both:
                        beginEdge = rect.Top - 15;
                        endEdge = rect.Bottom + 13;
                        break;
                }
            }
            else
            {
                switch (trackBar.TickStyle)
                {
                    case TickStyle.TopLeft:
                        beginEdge = rect.Left - 15;
                        break;
                    case TickStyle.BottomRight:
                        beginEdge = rect.Right + 13;
                        break;
                    case TickStyle.Both:
                        beginEdge = rect.Left - 15;
                        endEdge = rect.Right + 13;
                        break;
                }
            }
            // Each tick is a 2-pixel dash in InnerBorder with a Border dash 1 pixel further along
            // the track; both pens are disposed at the end of the method.
            Pen innerPen = new Pen(ColorTable.InnerBorder);
            Pen outerPen = new Pen(ColorTable.Border);
            if (horizontal)
            {
                // Tick positions arrive as floats and are truncated to whole pixels.
                foreach (float n in e.TickPosList)
                {
                    int x = (int)n;
                    g.DrawLine(innerPen, new Point(x, beginEdge), new Point(x, beginEdge + 2));
                    g.DrawLine(outerPen, new Point(x + 1, beginEdge), new Point(x + 1, beginEdge + 2));
                    if (both)
                    {
                        g.DrawLine(innerPen, new Point(x, endEdge), new Point(x, endEdge + 2));
                        g.DrawLine(outerPen, new Point(x + 1, endEdge), new Point(x + 1, endEdge + 2));
                    }
                }
            }
            else
            {
                foreach (float n in e.TickPosList)
                {
                    int y = (int)n;
                    // Vertical tracks get 2-pixel horizontal dashes, the Border one 1 pixel lower.
                    g.DrawLine(innerPen, new Point(beginEdge + 2, y), new Point(beginEdge, y));
                    g.DrawLine(outerPen, new Point(beginEdge, y + 1), new Point(beginEdge + 2, y + 1));
                    if (both)
                    {
                        g.DrawLine(innerPen, new Point(endEdge + 2, y), new Point(endEdge, y));
                        g.DrawLine(outerPen, new Point(endEdge, y + 1), new Point(endEdge + 2, y + 1));
                    }
                }
            }
            innerPen.Dispose();
            outerPen.Dispose();
        }

        /// <summary>
        /// 绘 Thumb 区域.
        /// <param name="e">事件参数.</param>
        /// </summary>
        protected override void OnRenderTrackBarExThumb(TrackBarExThumbRenderEventArgs e)
        {
            Graphics g = e.Graphics;
            TrackBarEx trackBar = e.TrackBar;
            Rectangle thumbRect = e.ThumbRect;
            ControlState state = e.ControlState;
            // Idle thumbs are semi-transparent, alpha 180 of BackHover fading to BackNormal; on
            // hover the start colour becomes opaque BackHover. Horizontal bars use a 90-degree,
            // top-to-bottom gradient.
            Color begin = Color.FromArgb(180, ColorTable.BackHover);
            Color end = Color.FromArgb(180, ColorTable.BackNormal);
            Color border = ColorTable.Border;
            bool horizontal = trackBar.Orientation == Orientation.Horizontal;
            float angle = horizontal ? 90 : 0;

            #region 设置皮肤颜色.
            switch (state)
            {
                case ControlState.Hover:
                    begin = ColorTable.BackHover;
                    border = ColorTable.Border;
                    break;
            }
            #endregion
            // Only the Media style has its own thumb shape; every other style uses the pointed
            // default thumb.
            switch (trackBar.TrackBarStyle)
            {
                case TrackBarStyle.Media:
                    DrawMediaThumb(g, thumbRect, begin, end, border, angle, horizontal, trackBar.TickStyle);
                    break;
                default:
                    DrawDefaultThumb(g, thumbRect, begin, end, border, angle, trackBar.Orientation, trackBar.TickStyle);
                    break;
            }
        }

        private void DrawDefaultTrack(Graphics g, Rectangle rect, bool horizontal)
        {
            // The gradient runs left to right on horizontal tracks and at 270 degrees, bottom to
            // top, on vertical ones.
            float angle = horizontal ? 0.0F : 270F;

            #region 绘背景.
            using (GraphicsPath path = GraphicsPathHelper.CreatePath(rect, 4, RoundStyle.All, true))
            {
                using (LinearGradientBrush brush = new LinearGradientBrush(rect, ColorTable.BackNormal, ColorTable.BackHover, angle))
                {
                    g.FillPath(brush, path);
                }

                using (Pen pen = new Pen(ColorTable.Border))
                {
                    g.DrawPath(pen, path);
                }
            }
            // The inner outline sits 1 pixel inside the Border outline in InnerBorder, the same
            // two-line frame the colour ramps below use.
            rect.Inflate(-1, -1);
            using (GraphicsPath path = GraphicsPathHelper.CreatePath(rect, 4, RoundStyle.All, true))
            {
                using (Pen pen = new Pen(ColorTable.InnerBorder))
                {
                    g.DrawPath(pen, path);
                }
            }
            #endregion
        }

        private void DrawSaturationTrack(Graphics g, Rectangle rect, bool horizontal)
        {
            // The saturation ramp keeps the hue and luminance of Base and draws one line per pixel
            // inside the track, leaving 2 pixels at each end and 1 at each side. Example: a
            // 100-pixel-wide track gives 96 columns, and column 48 has saturation 0.5.
            HSLColor hsl = new HSLColor(ColorTable.Base);
            int beginX = 0;
            int endX = 0;
            int y = 0;
            int stop = 0;
            int width = 0;
            using (Pen pen = new Pen(Color.White))
            {
                if (horizontal)
                {
                    beginX = rect.X + 2;//开始绘列值.
                    y = rect.Y + 1;
                    stop = rect.Bottom - 1;
                    width = rect.Width - 4;
                    for (int x = 0; x < width; x++)
                    {
                        hsl.Saturation = (double)x / width;
                        pen.Color = hsl.Color;
                        g.DrawLine(pen, beginX + x, y, beginX + x, stop);
                    }
                }
                else
                {
                    beginX = rect.X + 1;//开始绘列值.
                    endX = rect.Right - 1;
                    y = rect.Y + 2;
                    width = rect.Height - 4;
                    for (int x = 0; x < width; x++)
                    {
                        // Vertical ramps run the other way, with the highest value at the top.
                        hsl.Saturation = 1 - (double)x / width;
                        pen.Color = hsl.Color;
                        g.DrawLine(pen, beginX, y + x, endX, y + x);
                    }
                }
            }
            using (GraphicsPath path = GraphicsPathHelper.CreatePath(rect, 4, RoundStyle.All, true))
            {
                using (Pen pen = new Pen(ColorTable.Border))
                {
                    g.DrawPath(pen, path);
                }
            }
            rect.Inflate(-1, -1);
            using (GraphicsPath path = GraphicsPathHelper.CreatePath(rect, 4, RoundStyle.All, true))
            {
                using (Pen pen = new Pen(ColorTable.InnerBorder))
                {
                    g.DrawPath(pen, path);
                }
            }
        }

        private void DrawHueTrack(Graphics g, Rectangle rect, bool horizontal)
        {
            // The hue ramp uses full saturation and luminance 0.5. Horizontally the hue is an
            // integer division, so a 96-column ramp gives hue 180 at column 48; vertically it
            // starts at 360 at the top and falls.
            HSLColor hsl = new HSLColor(0, 1, 0.5);
            int beginX = 0;
            int endX = 0;
            int y = 0;
            int stop = 0;
            int width = 0;
            using (Pen pen = new Pen(Color.White))
            {
                if (horizontal)
                {
                    beginX = rect.X + 2;//开始绘列值.
                    y = rect.Y + 1;
                    stop = rect.Bottom - 1;
                    width = rect.Width - 4;
                    for (int x = 0; x < width; x++)
                    {
                        hsl.Hue = 360 * x / width;
                        pen.Color = hsl.Color;
                        g.DrawLine(pen, beginX + x, y, beginX + x, stop);
                    }
                }
                else
                {
                    beginX = rect.X + 1;//开始绘列值.
                    endX = rect.Right - 1;
                    y = rect.Y + 2;
                    width = rect.Height - 4;
                    for (int x = 0; x < width; x++)
                    {
                        hsl.Hue = (int)(360 * (1 - (double)x / width));
                        pen.Color = hsl.Color;
                        g.DrawLine(pen, beginX, y + x, endX, y + x);
                    }
                }
            }
            using (GraphicsPath path = GraphicsPathHelper.CreatePath(rect, 4, RoundStyle.All, true))
            {
                using (Pen pen = new Pen(ColorTable.Border))
                {
                    g.DrawPath(pen, path);
                }
            }
            rect.Inflate(-1, -1);
            using (GraphicsPath path = GraphicsPathHelper.CreatePath(rect, 4, RoundStyle.All, true))
            {
                using (Pen pen = new Pen(ColorTable.InnerBorder))
                {
                    g.DrawPath(pen, path);
                }
            }
        }

        private void DrawLuminanceTrack(Graphics g, Rectangle rect, bool horizontal)
        {
            // The luminance ramp keeps the hue and saturation of Base and runs from luminance 0
            // toward 1 in the same column or row pattern as the saturation ramp.
            HSLColor hsl = new HSLColor(ColorTable.Base);
            int beginX = 0;
            int endX = 0;
            int y = 0;
            int stop = 0;
            int width = 0;
            using (Pen pen = new Pen(Color.White))
            {
                if (horizontal)
                {
                    beginX = rect.X + 2;//开始绘列值.
                    y = rect.Y + 1;
                    stop = rect.Bottom - 1;
                    width = rect.Width - 4;
                    for (int x = 0; x < width; x++)
                    {
                        hsl.Luminance = (double)x / width;
                        pen.Color = hsl.Color;
                        g.DrawLine(pen, beginX + x, y, beginX + x, stop);
                    }
                }
                else
                {
                    beginX = rect.X + 1;//开始绘列值.
                    endX = rect.Right - 1;
                    y = rect.Y + 2;
                    width = rect.Height - 4;
                    for (int x = 0; x < width; x++)
                    {
                        hsl.Luminance = 1 - (double)x / width;
                        pen.Color = hsl.Color;
                        g.DrawLine(pen, beginX, y + x, endX, y + x);
                    }
                }
            }
            using (GraphicsPath path = GraphicsPathHelper.CreatePath(rect, 4, RoundStyle.All, true))
            {
                using (Pen pen = new Pen(ColorTable.Border))
                {
                    g.DrawPath(pen, path);
                }
            }
            rect.Inflate(-1, -1);
            using (GraphicsPath path = GraphicsPathHelper.CreatePath(rect, 4, RoundStyle.All, true))
            {
                using (Pen pen = new Pen(ColorTable.InnerBorder))
                {
                    g.DrawPath(pen, path);
                }
            }
        }

        private void DrawOpacityTrack(Graphics g, Rectangle rect, bool horizontal)
        {
            // The opacity track shows a white field with a silver zigzag and lays a gradient from
            // Base to fully transparent over it, left to right or bottom to top.
            float angle = horizontal ? 0.0F : 270F;
            using (GraphicsPath path = GraphicsPathHelper.CreatePath(rect, 4, RoundStyle.All, true))
            {
                g.FillPath(Brushes.White, path);
                using (Pen pen = new Pen(ColorTable.Border))
                {
                    g.DrawPath(pen, path);
                }
            }
            rect.Inflate(-1, -1);
            // The zigzag is built on the rectangle already shrunk by 1, so it stays inside the
            // outer border.
            List<Point> points = GetPoints(rect, 3, horizontal);
            g.DrawLines(Pens.Silver, points.ToArray());
            using (GraphicsPath path = GraphicsPathHelper.CreatePath(rect, 4, RoundStyle.All, true))
            {
                // The overlay is drawn last, so the zigzag shows through where Base fades out.
                using (LinearGradientBrush brush = new LinearGradientBrush(rect, ColorTable.Base, Color.Transparent, angle))
                {
                    g.FillPath(brush, path);
                }
            }
        }

        private List<Point> GetPoints(Rectangle rect, int space, bool horizontal)
        {
            // Builds a zigzag polyline: points alternate between the bottom and top edges (left
            // and right when vertical), each space pixels further along, inside a 2-pixel margin
            // at each end. Example: width 20 and space 3 give count 5 and six points at offsets 0,
            // 3, 6, 9, 12 and 15.
            int count = horizontal ? (rect.Width - 4) / space : (rect.Height - 4) / space;
            List<Point> points = new List<Point>(count + 1);
            if (horizontal)
            {
                rect.X += 2;
                rect.Width -= 4;
                rect.Height -= 1;
                // i steps by 2, adding a bottom point at i and, while i + 1 is still within count,
                // a top point at i + 1.
                for (int i = 0; i <= count; i += 2)
                {
                    points.Add(new Point(rect.X + i * space, rect.Bottom));
                    if (i + 1 <= count)
                    {
                        points.Add(new Point(rect.X + (i + 1) * space, rect.Y));
                    }
                }
            }
            else
            {
                rect.Y += 2;
                rect.Height -= 4;
                rect.Width -= 1;
                for (int i = 0; i <= count; i += 2)
                {
                    points.Add(new Point(rect.X, rect.Y + i * space));
                    if (i + 1 <= count)
                    {
                        points.Add(new Point(rect.Right, rect.Y + (i + 1) * space));
                    }
                }
            }
            return points;
        }

        private void DrawMediaTrack(Graphics g, Rectangle trackRect, Rectangle thumbRect, bool horizontal)
        {
            float angle = horizontal ? 90f : 0f;
            // The full track is a grey version of the state colours and the part up to the thumb
            // centre is coloured; both use the blend 1, 0, 1, which shows the end colour at both
            // edges and the start colour in the middle.
            Color begin = ColorManager.ColorHelper.GetGray(ColorTable.BackHover);
            Color end = ColorManager.ColorHelper.GetGray(ColorTable.BackPressed);
            Rectangle fillRect = trackRect;
            if (horizontal)
            {
                // The track grows 3 pixels at each end along its length. Horizontally the fill
                // runs from the left end to the thumb centre; vertically from the thumb centre to
                // the bottom. Example: a track at X 10 becomes X 7, and a thumb at X 50 with width
                // 10 gives a fill width of 48.
                trackRect.Inflate(3, 0);
                fillRect = trackRect;
                fillRect.Width = thumbRect.X + thumbRect.Width / 2 - fillRect.X;
            }
            else
            {
                trackRect.Inflate(0, 3);
                fillRect = trackRect;
                fillRect.Y = thumbRect.Y + thumbRect.Height / 2;
                fillRect.Height = trackRect.Bottom - fillRect.Y;
            }

            #region 绘背景.
            using (GraphicsPath path = GraphicsPathHelper.CreatePath(trackRect, 4, RoundStyle.All, true))
            {
                Blend blend = new Blend()
                {
                    Positions = new float[] { 0F, 0.5F, 1F },
                    Factors = new float[] { 1F, 0F, 1F }
                };
                using (LinearGradientBrush brush = new LinearGradientBrush(trackRect, begin, end, angle))
                {
                    brush.Blend = blend;
                    // The grey track goes first, the coloured fill over it, and the Border outline
                    // last around the whole track.
                    g.FillPath(brush, path);
                }
                using (GraphicsPath fillPath = GraphicsPathHelper.CreatePath(fillRect, 4, RoundStyle.All, true))
                {
                    using (LinearGradientBrush brush = new LinearGradientBrush(fillRect, ColorTable.BackHover, ColorTable.BackPressed, angle))
                    {
                        brush.Blend = blend;
                        g.FillPath(brush, fillPath);
                    }
                }
                using (Pen pen = new Pen(ColorTable.Border))
                {
                    g.DrawPath(pen, path);
                }
            }
            #endregion
        }

        private void DrawMediaThumb(Graphics g, Rectangle thumbRect, Color begin, Color end, Color border, float angle, bool horizontal, TickStyle tickStyle)
        {
            // Per tick style the thumb moves 3 left and 5 to 7 down, grows 6 wider and 12 shorter;
            // vertical bars swap the x and y adjustments and the width and height adjustments.
            // Example: a horizontal 11 by 21 thumb at 50,0 with no ticks becomes 17 by 9 at 47,5.
            int l = 0, t = 0, w = 0, h = 0;
            switch (tickStyle)
            {
                case TickStyle.None:
                case TickStyle.BottomRight:
                    l = -3; t = 5; w = 6; h = -12;
                    break;
                case TickStyle.TopLeft:
                    l = -3; t = 7; w = 6; h = -12;
                    break;
                case TickStyle.Both:
                    l = -3; t = 6; w = 6; h = -12;
                    break;
            }
            if (!horizontal)
            {
                Helper.Swap(ref l, ref t);
                Helper.Swap(ref w, ref h);
            }

            #region 设置滑条区域.
            thumbRect.X += l;
            thumbRect.Y += t;
            thumbRect.Width += w;
            thumbRect.Height += h;
            #endregion

            #region 绘滑条区域.
            using (GraphicsPath path = GraphicsPathHelper.CreatePath(thumbRect, 8, RoundStyle.All, true))
            {
                using (new SmoothingModeGraphics(g))
                {
                    using (LinearGradientBrush brush = new LinearGradientBrush(thumbRect, begin, end, angle))
                    {
                        Blend blend = new Blend()
                        {
                            Positions = new float[] { 0F, 0.5F, 1F },
                            Factors = new float[] { 1F, 0F, 1F }
                        };
                        brush.Blend = blend;
                        g.FillPath(brush, path);
                    }
                    using (Pen pen = new Pen(border))
                    {
                        g.DrawPath(pen, path);
                    }
                }
            }
            #endregion
        }

        private void DrawDefaultThumb(Graphics g, Rectangle thumbRect, Color begin, Color end, Color border, float angle, Orientation orientation, TickStyle tickStyle)
        {
            // The default thumb points toward its ticks: down or right when ticks are below,
            // right, or absent, up or left when they are above or left, and no point when ticks
            // are on both sides.
            ThumbArrowDirection thumbArrowDirection = ThumbArrowDirection.None;
            switch (orientation)
            {
                case Orientation.Horizontal:
                    switch (tickStyle)
                    {
                        case TickStyle.None:
                        case TickStyle.BottomRight:
                            thumbArrowDirection = ThumbArrowDirection.Down;
                            break;
                        case TickStyle.TopLeft:
                            thumbArrowDirection = ThumbArrowDirection.Up;
                            break;
                        case TickStyle.Both:
                            thumbArrowDirection = ThumbArrowDirection.None;
                            break;
                    }
                    break;
                case Orientation.Vertical:
                    switch (tickStyle)
                    {
                        case TickStyle.TopLeft:
                            thumbArrowDirection = ThumbArrowDirection.Left;
                            break;
                        case TickStyle.None:
                        case TickStyle.BottomRight:
                            thumbArrowDirection = ThumbArrowDirection.Right;
                            break;
                        case TickStyle.Both:
                            thumbArrowDirection = ThumbArrowDirection.None;
                            break;
                    }
                    break;
            }
            using (new SmoothingModeGraphics(g))
            {
                #region 绘滑条区域.
                using (GraphicsPath path = GraphicsPathHelper.CreateTrackBarThumbPath(thumbRect, thumbArrowDirection))
                {
                    //绘背背景...
                    using (LinearGradientBrush brush = new LinearGradientBrush(thumbRect, begin, end, angle))
                    {
                        // The blend 1, 0.7, 0, 0.7, 1 puts the end colour at both edges and the
                        // start colour in the middle; an inner outline 1 pixel in follows in
                        // InnerBorder.
                        Blend blend = new Blend()
                        {
                            Positions = new float[] { 0F, 0.2F, 0.5F, 0.8F, 1F },
                            Factors = new float[] { 1F, 0.7F, 0F, 0.7F, 1F }
                        };
                        brush.Blend = blend;
                        g.FillPath(brush, path);
                    }
                    using (Pen pen = new Pen(border))
                    {
                        g.DrawPath(pen, path);
                    }
                }
                thumbRect.Inflate(-1, -1);
                using (GraphicsPath path = GraphicsPathHelper.CreateTrackBarThumbPath(thumbRect, thumbArrowDirection))
                {
                    using (Pen pen = new Pen(ColorTable.InnerBorder))
                    {
                        g.DrawPath(pen, path);
                    }
                }
                #endregion
            }
        }
        #endregion

        #region ListView 统率器
        /// <summary>
        /// 绘 list box 项内容.
        /// </summary>
        /// <param name="e">.</param>
        protected override void OnRenderListItem(ListItemRenderEventArgs e)
        {
            ListItem item = e.ListItem;
            Graphics g = e.Graphics;
            Rectangle clip = e.ClipRectangle;
            ControlState state = e.ControlState;
            Rectangle rect;
            TextFormatFlags flags;
            // Pressed items get a gradient from BackPressed toward white, half white at the top;
            // other states draw no background here.
            if (state == ControlState.Pressed)
            {
                Color baseColor = ColorTable.BackPressed;
                using (LinearGradientBrush lgb = new LinearGradientBrush(clip, baseColor, Color.White, LinearGradientMode.Vertical))
                {
                    Blend blend = new Blend()
                    {
                        Positions = new float[] { 0f, 0.5f, 1f },
                        Factors = new float[] { 0.5f, 0.2f, 0f }
                    };
                    lgb.Blend = blend;
                    g.FillRectangle(lgb, clip);//绘背景.
                }
            }

            #region 绘内容区域.
            flags = TextFormatFlags.SingleLine | TextFormatFlags.VerticalCenter | TextFormatFlags.WordEllipsis;
            // The image is drawn into a square whose side is its own width capped at the clip
            // height minus 4, 2 pixels from the top at the item's left offset; text starts 10
            // pixels after it and stops 3 short of the right edge. Example: a 200 by 24 clip, a
            // 32-pixel image and LeftOffset 4 give an icon 20 by 20 at 4,2 and text from 34, 163
            // wide.
            if (item.Image != null)
            {
                int size = item.Image.Width;
                if (size > clip.Height - 4)
                {
                    size = clip.Height - 4;
                }
                Rectangle iconRect = new Rectangle(item.LeftOffset, 2, size, size);
                g.DrawImage(item.Image, iconRect, 0, 0, item.Image.Width, item.Image.Height, GraphicsUnit.Pixel);
                rect = new Rectangle(iconRect.Right + 10, 0, clip.Width - (iconRect.Right + 13), clip.Height);
            }
            else
            {
                rect = clip;
                rect.X = item.LeftOffset;
                rect.Width = clip.Width - item.LeftOffset - 3;
            }

            if (item.Text.Length > 0)
            {
                Font font = item.Font;
                Color color = ColorTable.Fore;
                // Text is white when pressed, BackPressed on hover and Fore otherwise.
                switch (state)
                {
                    case ControlState.Pressed:
                        color = Color.White;
                        break;
                    case ControlState.Hover:
                        color = ColorTable.BackPressed;
                        break;
                    default:
                        color = ColorTable.Fore;
                        break;
                }
                // Text is single line, vertically centred and trimmed with a word ellipsis; empty
                // text is skipped.
                TextRenderer.DrawText(g, item.Text, font, rect, color, flags);
            }
            #endregion
        }
        #endregion

        #region SeparatorLineControl 统率器
        /// <summary>
        /// 绘 SeparatorLineControl 控件背景.
        /// </summary>
        /// <param name="e">事件参数.</param>
        protected override void OnRenderSeparatorLineControl(SeparatorLineControlRenderEventArgs e)
        {
            Graphics g = e.Graphics;
            Rectangle rect = e.ClipRectangle;
            // The line sits at half the clip height, with y taken from the height alone rather
            // than from the clip's top.
            rect.Y = rect.Height / 2;
            rect.Height = 2;
            RenderSeparatorLine(g, rect, ColorTable.Separator, Color.Transparent, ColorTable.SeparatorShadow, false);
        }
        #endregion

        #region ButtonEx 统率器
        /// <summary>
        /// 绘按钮背景.
        /// <param name="e">事件参数.</param>
        /// </summary>
        protected override void OnRenderButtonExBackground(ButtonExBackgroundRenderEventArgs e)
        {
            ButtonEx button = e.Button;
            Graphics g = e.Graphics;
            Rectangle clip = e.ClipRectangle;
            // Hover or press on either part of a split button counts for the whole button, and
            // pressed overrides hover for the fill colour. Disabled buttons use a ControlDark fill
            // and a ControlDarkDark border.
            bool hover = (e.SplitButtonState == ControlState.Hover) || (e.ButtonState == ControlState.Hover);
            bool pressed = (e.SplitButtonState == ControlState.Pressed) || (e.ButtonState == ControlState.Pressed);

            bool flat = button.FlatStyle == FlatStyle.Flat || button.FlatStyle == FlatStyle.Popup;
            Color baseColor = ColorTable.Base;
            Color borderColor = button.Enabled ? ColorTable.Border : SystemColors.ControlDarkDark;
            if (button.Enabled)
            {
                if (hover)
                {
                    baseColor = ColorTable.BackHover;
                }
                if (pressed)
                {
                    baseColor = ColorTable.BackPressed;
                }
            }
            else
            {
                baseColor = SystemColors.ControlDark;
            }

            #region 绘背景.
            using (GraphicsPath borderPath = GraphicsPathHelper.CreatePath(clip, button.Radius, button.RoundStyle, true))
            {
                // Flat and popup buttons are filled only while hovered or pressed; other styles
                // always are. The fill runs from the base colour toward white with 70 percent
                // white at the top, 20 at the middle and 50 at the bottom.
                if ((!flat) || hover || pressed)
                {
                    using (LinearGradientBrush brush = new LinearGradientBrush(clip, baseColor, Color.White, LinearGradientMode.Vertical))
                    {
                        Blend blend = new Blend();
                        blend.Positions = new float[] { 0F, 0.5F, 1F };
                        blend.Factors = new float[] { 0.7F, 0.2F, 0.5F };
                        brush.Blend = blend;
                        g.FillPath(brush, borderPath);
                    }
                }
            }
            #endregion

            #region 绘左边或者上边的左边的背景.
            if (button.SplitButton)
            {
                Rectangle preRect = Rectangle.Empty;
                // The overlay colour is white at alpha 100.
                Color preColor = Color.FromArgb(100, 250, 250, 250);
                RoundStyle preRoundStyle = RoundStyle.None;
                // When the main part is hot, the arrow part gets the overlay rounded on its outer
                // side; when the arrow part is hot, the main part gets it with the opposite
                // rounding. The arrow test comes second, so it wins if both are set.
                if (e.ButtonState == ControlState.Hover || e.ButtonState == ControlState.Pressed)
                {
                    switch (button.SplitStyle)
                    {
                        case DockStyle.Left:
                            preRoundStyle = RoundStyle.Left;
                            break;
                        case DockStyle.Right:
                            preRoundStyle = RoundStyle.Right;
                            break;
                        case DockStyle.Top:
                            preRoundStyle = RoundStyle.Top;
                            break;
                        case DockStyle.Bottom:
                            preRoundStyle = RoundStyle.Bottom;
                            break;
                    }
                    preRect = e.SplitButtonRectangle;
                }
                if (e.SplitButtonState == ControlState.Hover || e.SplitButtonState == ControlState.Pressed)
                {
                    switch (button.SplitStyle)
                    {
                        case DockStyle.Left:
                            preRoundStyle = RoundStyle.Right;
                            break;
                        case DockStyle.Right:
                            preRoundStyle = RoundStyle.Left;
                            break;
                        case DockStyle.Top:
                            preRoundStyle = RoundStyle.Bottom;
                            break;
                        case DockStyle.Bottom:
                            preRoundStyle = RoundStyle.Top;
                            break;
                    }
                    preRect = e.ButtonRectangle;
                }
                using (GraphicsPath pathPre = GraphicsPathHelper.CreatePath(preRect, button.Radius, preRoundStyle, false))
                {
                    using (SolidBrush brush = new SolidBrush(preColor))
                    {
                        g.FillPath(brush, pathPre);
                    }
                }
            }
            #endregion

            #region 绘按钮中间的分割线.
            //绘中间的分割线...
            Point[] linePts = new Point[2];
            bool isHorizontal = false;
            // For Left and Right split styles the divider is a vertical line on the split part's
            // inner edge and isHorizontal is set; Top and Bottom give a horizontal line. The
            // points are used only when a part is hot, the same condition under which the divider
            // is drawn.
            if (button.SplitButton)
            {
                if (hover || pressed)
                {
                    Rectangle r = e.SplitButtonRectangle;
                    switch (button.SplitStyle)
                    {
                        case DockStyle.Left:
                            linePts[0] = new Point(r.Right - 1, r.Y);
                            linePts[1] = new Point(linePts[0].X, r.Bottom - 1);
                            isHorizontal = true;
                            break;
                        case DockStyle.Right:
                            linePts[0] = new Point(r.X, r.Y);
                            linePts[1] = new Point(linePts[0].X, r.Bottom - 1);
                            isHorizontal = true;
                            break;
                        case DockStyle.Top:
                            linePts[0] = new Point(r.X, r.Bottom - 1);
                            linePts[1] = new Point(r.Right - 1, linePts[0].Y);
                            break;
                        case DockStyle.Bottom:
                            linePts[0] = new Point(r.X, r.Y);
                            linePts[1] = new Point(r.Right - 1, linePts[0].Y);
                            break;
                    }
                }
            }
            #endregion

            using (new SmoothingModeGraphics(g))
            {
                #region 绘箭头.
                // Split arrows turn ControlDarkDark when the button is disabled.
                Color arrowColor = button.Enabled ? ColorTable.Fore : SystemColors.ControlDarkDark;
                if (button.SplitButton)
                {
                    using (SolidBrush brush = new SolidBrush(arrowColor))
                    {
                        RenderHelper.RenderArrowInternal(g, e.SplitButtonRectangle, button.SplitArrowDirection, brush);
                    }
                }
                #endregion

                #region 绘边线与焦点.
                // The outer border uses the state border colour and the inner one InnerBorder 1
                // pixel in; clip stays inset afterwards, and that inset rectangle is what the
                // focus cue uses.
                using (Pen pen = new Pen(borderColor))
                {
                    using (GraphicsPath path = GraphicsPathHelper.CreatePath(clip, button.Radius, button.RoundStyle, true))
                    {
                        g.DrawPath(pen, path);//绘外边框...
                        pen.Color = ColorTable.InnerBorder;
                        clip.Inflate(-1, -1);
                        using (GraphicsPath innerPath = GraphicsPathHelper.CreatePath(clip, button.Radius, button.RoundStyle, true))
                        {
                            g.DrawPath(pen, innerPath);//绘内边框...
                        }
                        if (button.SplitButton)
                        {
                            if (hover || pressed)
                            {
                                pen.Color = ColorTable.Border;
                                g.DrawLine(pen, linePts[0], linePts[1]);
                                pen.Color = ColorTable.InnerBorder;
                                if (isHorizontal)
                                {
                                    // For a vertical divider the two InnerBorder lines lie 1 pixel
                                    // to each side and are 1 pixel shorter at both ends; for a
                                    // horizontal one they lie 1 pixel above and below.
                                    g.DrawLine(pen, linePts[0].X - 1, linePts[0].Y + 1, linePts[1].X - 1, linePts[1].Y - 1);
                                    g.DrawLine(pen, linePts[0].X + 1, linePts[0].Y + 1, linePts[1].X + 1, linePts[1].Y - 1);
                                }
                                else
                                {
                                    g.DrawLine(pen, linePts[0].X + 1, linePts[0].Y - 1, linePts[1].X - 1, linePts[1].Y - 1);
                                    g.DrawLine(pen, linePts[0].X + 1, linePts[0].Y + 1, linePts[1].X - 1, linePts[1].Y + 1);
                                }
                            }
                        }
                    }
                }
                // The focus cue appears only when focus drawing is on, the button has focus, and
                // neither part is hovered or pressed.
                if (button.DrawFocus && button.Focused)
                {
                    if (!hover && !pressed)
                    {
                        // ControlPaint draws the cue on the inset rectangle, with Fore as the fore
                        // colour and the button's base colour as background.
                        ControlPaint.DrawFocusRectangle(g, clip, ColorTable.Fore, baseColor);
                    }
                }
                #endregion
            }
        }
        #endregion

        #region SplitContainerEx 统率器
        /// <summary>
        /// 绘 Collapse 按钮背景.
        /// <param name="e">事件参数.</param>
        /// </summary>
        protected override void OnRenderSplitContainerExSpliterBackground(SplitContainerExSpliterBackgroundRenderEventArgs e)
        {
        }

        /// <summary>
        /// 绘 Collapse 按钮.
        /// <param name="e">事件参数.</param>
        /// </summary>
        protected override void OnRenderSplitContainerExButton(SplitContainerExButtonRenderEventArgs e)
        {
            SplitContainerEx split = e.SplitContainer;
            Graphics g = e.Graphics;
            Rectangle arrowRect, topLeftRect, bottomRightRect;
            // The button area is split into an arrow area in the middle and grids on both sides;
            // hover switches the colour from LinkText to Fore.
            CalculateRect(e.ButtonRect, split.Orientation, split.DefaultArrowWidth, out arrowRect, out topLeftRect, out bottomRightRect);
            Color color = e.ButtonState == ControlState.Hover ? ColorTable.Fore : ColorTable.LinkText;
            using (new SmoothingModeGraphics(g))
            {
                RenderHelper.RenderGrid(g, topLeftRect, new Size(3, 3), color);
                RenderHelper.RenderGrid(g, bottomRightRect, new Size(3, 3), color);
                //绘箭头...
                using (SolidBrush brush = new SolidBrush(color))
                {
                    RenderHelper.RenderArrowInternal(g, arrowRect, e.ArrowDirection, brush);
                }
            }
        }

        /// <summary>
        /// 计算按钮的矩形范围.
        /// </summary>
        /// <param name="collapseRect"></param>
        /// <param name="arrowWidth"></param>
        /// <param name="arrowRect"></param>
        /// <param name="topLeftRect"></param>
        /// <param name="bottomRightRect"></param>
        private void CalculateRect(Rectangle collapseRect, Orientation orientation, int arrowWidth, out Rectangle arrowRect, out Rectangle topLeftRect, out Rectangle bottomRightRect)
        {
            // The arrow takes arrowWidth in the middle and each side gets half of the rest, inset
            // 1 across the thickness; vertical splitters do the same along the height. Example: a
            // 50-pixel width and an arrow of 16 give c = 17, grids at X and X + 33 and the arrow
            // at X + 17. With an odd remainder one pixel at the far end stays unused.
            int c;
            if (orientation == Orientation.Horizontal)
            {
                c = (collapseRect.Width - arrowWidth) / 2;
                arrowRect = new Rectangle(collapseRect.X + c, collapseRect.Y, arrowWidth, collapseRect.Height);
                topLeftRect = new Rectangle(collapseRect.X, collapseRect.Y + 1, c, collapseRect.Height - 2);
                bottomRightRect = new Rectangle(arrowRect.Right, collapseRect.Y + 1, c, collapseRect.Height - 2);
            }
            else
            {
                c = (collapseRect.Height - arrowWidth) / 2;
                arrowRect = new Rectangle(collapseRect.X, collapseRect.Y + c, collapseRect.Width, arrowWidth);
                topLeftRect = new Rectangle(collapseRect.X + 1, collapseRect.Y, collapseRect.Width - 2, c);
                bottomRightRect = new Rectangle(collapseRect.X + 1, arrowRect.Bottom, collapseRect.Width - 2, c);
            }
        }
        #endregion

        #region ScrollBarEx 统率器
        /// <summary>
        /// 绘制箭头.
        /// <param name="e">事件参数.</param>
        /// </summary>
        protected override void OnRenderScrollBarArrow(ScrollBarRenderArrowEventArgs e)
        {
            Graphics g = e.Graphics;
            Rectangle arrowRect = e.ArrowRectangle;
            ControlState controlState = e.ControlState;
            ArrowDirection arrowDirection = e.ArrowDirection;
            bool enabled = e.Enabled;
            Color begin = ColorTable.BackNormal;
            Color end = ColorTable.Base;
            Color borderColor = ColorTable.Border;
            Color innerBorderColor = ColorTable.InnerBorder;
            Color arrowColor = ColorTable.Fore;
            bool pressed = false;
            // Enabled arrows take the state colour as end colour; disabled ones turn every colour
            // grey and ignore the state. The end colour is handed to the helper before the start
            // colour.
            if (enabled)
            {
                switch (controlState)
                {
                    case ControlState.Hover:
                        end = ColorTable.BackHover;
                        break;
                    case ControlState.Pressed:
                        end = ColorTable.BackPressed;
                        pressed = true;
                        break;
                    default:
                        end = ColorTable.Base;
                        break;
                }
            }
            else
            {
                begin = ColorManager.ColorHelper.GetGray(begin);
                end = ColorManager.ColorHelper.GetGray(ColorTable.Base);
                borderColor = ColorManager.ColorHelper.GetGray(borderColor);
                arrowColor = ColorManager.ColorHelper.GetGray(arrowColor);
            }
            using (new SmoothingModeGraphics(g))
            {
                ControlPaintEx.DrawScrollBarArrow(g, arrowRect, end, begin, borderColor, innerBorderColor, arrowColor, e.Orientation, arrowDirection, pressed);
            }
        }

        /// <summary>
        /// 绘制滑块.
        /// <param name="e">事件参数.</param>
        /// </summary>
        protected override void OnRenderScrollBarThumb(ScrollBarRenderThumbEventArgs e)
        {
            bool enabled = e.Enabled;
            // Disabled scroll bars draw no thumb at all.
            if (!enabled)
            {
                return;
            }
            Graphics g = e.Graphics;
            Rectangle thumbRect = e.ThumbRectangle;
            ControlState controlState = e.ControlState;
            Color begin = ColorTable.BackNormal;
            Color end = ColorTable.Base;
            Color borderColor = ColorTable.Border;
            Color innerBorderColor = ColorTable.InnerBorder;
            bool pressed = false;
            switch (controlState)
            {
                case ControlState.Hover:
                    end = ColorTable.BackHover;
                    break;
                case ControlState.Pressed:
                    end = ColorTable.BackPressed;
                    pressed = true;
                    break;
                default:
                    end = ColorTable.Base;
                    break;
            }
            using (new SmoothingModeGraphics(g))
            {
                ControlPaintEx.DrawScrollBarThumb(g, thumbRect, end, begin, borderColor, innerBorderColor, e.Orientation, pressed);
            }
        }

        /// <summary>
        /// 绘制背景.
        /// <param name="e">事件参数.</param>
        /// </summary>
        protected override void OnRenderScrollBarTrack(ScrollBarRenderTrackEventArgs e)
        {
            Graphics g = e.Graphics;
            Rectangle trackRect = e.TrackRectangle;
            Color borderColor = Color.LightGray;
            // Track and sizer use fixed light grey and white instead of table colours.
            ControlPaintEx.DrawScrollBarTrack(g, trackRect, borderColor, Color.White, e.Orientation);
        }

        /// <summary>
        /// 绘制右下角方块.
        /// <param name="e">事件参数.</param>
        /// </summary>
        protected override void OnRenderScrollBarSizer(ScrollBarRenderSizerEventArgs e)
        {
            ControlPaintEx.DrawScrollBarSizer(e.Graphics, e.SizerRectangle, Color.LightGray, Color.White);
        }
        #endregion

        #region ToolTipEx 统率器
        /// <summary>
        /// 绘 ToolTip 统率器.
        /// </summary>
        /// <param name="e">事件参数.</param>
        protected override void OnRenderToolTipEx(ToolTipExRenderEventArgs e)
        {
            // The tooltip background runs from BackNormal toward BackHover, reaching only 20
            // percent BackHover at 80 percent of the height and 40 percent at the bottom.
            Blend blend = new Blend() { Positions = new float[] { 0f, 0.8f, 1f }, Factors = new float[] { 0f, 0.2f, 0.4f } };
            ControlPaintEx.DrawGradientRect(e.Graphics, e.ClipRectangle, ColorTable.BackNormal, ColorTable.BackHover, ColorTable.Border, ColorTable.InnerBorder, blend, LinearGradientMode.Vertical, true, true);
        }
        #endregion

        #region CustomComboBox 统率器
        /// <summary>
        /// 绘 Custom 组合框的下拉按钮.
        /// </summary>
        /// <param name="e">事件参数.</param>
        protected override void OnRenderCustomComboBoxDropdownButton(CustomComboBoxDropdownButtonRenderEventArgs e)
        {
            Color backColor = ColorTable.Base;
            Color borderColor = ColorTable.Border;
            Color innerBorderColor = ColorTable.InnerBorder;
            Color arrowColor = ColorTable.Fore;

            Graphics g = e.Graphics;
            ControlState controlState = e.DropdownButtonState;
            Rectangle clip = e.ClipRectangle;
            // Hover and pressed pick the fill colour; in Normal state no fill is drawn, only the
            // arrow.
            switch (controlState)
            {
                case ControlState.Hover:
                    backColor = ColorTable.BackHover;
                    break;
                case ControlState.Pressed:
                    backColor = ColorTable.BackPressed;
                    break;
            }
            if (controlState != ControlState.Normal)
            {
                RenderHelper.RenderBackgroundInternal(g, clip, backColor, borderColor, innerBorderColor, RoundStyle.None, true, false, LinearGradientMode.Vertical);
            }
            using (new SmoothingModeGraphics(g))
            {
                using (Brush brush = new SolidBrush(arrowColor))
                {
                    RenderHelper.RenderArrowInternal(g, clip, ArrowDirection.Down, brush);
                }
            }
        }
        #endregion

        #region UrlComboBox 统率器
        /// <summary>
        /// 绘 Url 组合框的下拉按钮.
        /// <param name="e">事件参数.</param>
        /// </summary>
        protected override void OnRenderUrlComboBoxDropdownButton(UrlComboBoxDropdownButtonRenderEventArgs e)
        {
            Color backColor = ColorTable.Base;
            Color borderColor = ColorTable.Border;
            Color innerBorderColor = ColorTable.InnerBorder;
            Color arrowColor = ColorTable.Fore;

            Graphics g = e.Graphics;
            ControlState controlState = e.DropdownButtonState;
            Rectangle clip = e.ClipRectangle;
            switch (controlState)
            {
                case ControlState.Hover:
                    backColor = ColorTable.BackHover;
                    break;
                case ControlState.Pressed:
                    backColor = ColorTable.BackPressed;
                    break;
            }
            // Same rules as the custom combo box button: a fill only outside Normal state, and a
            // Fore arrow always.
            if (controlState != ControlState.Normal)
            {
                RenderHelper.RenderBackgroundInternal(g, clip, backColor, borderColor, innerBorderColor, RoundStyle.None, true, false, LinearGradientMode.Vertical);
            }
            using (new SmoothingModeGraphics(g))
            {
                using (Brush brush = new SolidBrush(arrowColor))
                {
                    RenderHelper.RenderArrowInternal(g, clip, ArrowDirection.Down, brush);
                }
            }
        }
        #endregion

        #region ListBoxEx 统率器
        /// <summary>
        /// 绘 ListBoxEx 项.
        /// </summary>
        /// <param name="e">事件参数.</param>
        protected override void OnRenderListBoxExItem(ListBoxExItemRenderEventArgs e)
        {
            // Index -1 and an empty collection both return before the item lookup.
            if (e.Index == -1)
            {
                return;
            }
            ListBoxEx listBox = e.ListBox;
            ListBoxExItemCollection items = listBox.Items;
            if (items.Count < 1)
            {
                return;
            }

            Rectangle bounds = e.Bounds;
            ListBoxExItem item = items[e.Index];
            Graphics g = e.Graphics;

            #region 绘背景.
            // Selected rows get a BackPressed fill plus a white overlay at alpha 80; the blend 0,
            // 1, 0 keeps the white at the top and bottom edges and fades it out at the middle.
            if ((e.State & DrawItemState.Selected) == DrawItemState.Selected)
            {
                using (Brush brush = new SolidBrush(ColorTable.BackPressed))
                {
                    g.FillRectangle(brush, bounds);
                }
                using (LinearGradientBrush lgb = new LinearGradientBrush(bounds, Color.FromArgb(80, Color.White), Color.Transparent, 90))
                {
                    Blend blend = new Blend()
                    {
                        Positions = new float[] { 0F, 0.5F, 1F },
                        Factors = new float[] { 0F, 1F, 0F }
                    };
                    lgb.Blend = blend;
                    g.FillRectangle(lgb, bounds);
                }
            }
            else
            {
                Color backColor;
                // Unselected rows alternate: even indexes use RowBackColor1, odd ones
                // RowBackColor2.
                if ((e.Index % 2) == 0)
                {
                    backColor = listBox.RowBackColor1;
                }
                else
                {
                    backColor = listBox.RowBackColor2;
                }
                using (Brush brush = new SolidBrush(backColor))
                {
                    g.FillRectangle(brush, bounds);
                }
            }
            #endregion

            #region 绘内容.
            Image image = item.Image;
            // The image box is a square of side bounds.Height - 4, 2 pixels in; text starts 2
            // pixels after it and runs to the right edge.
            Rectangle imgRect = new Rectangle(bounds.X + 2, bounds.Y + 2, bounds.Height - 4, bounds.Height - 4);
            Rectangle textRect = new Rectangle(imgRect.Right + 2, bounds.Y, bounds.Width - imgRect.Right - 2, bounds.Height);
            // The row text is the item's ToString result.
            string text = item.ToString();
            TextFormatFlags flags = TextFormatFlags.EndEllipsis | TextFormatFlags.VerticalCenter;
            if (listBox.RightToLeft == RightToLeft.Yes)
            {
                // Right-to-left sets each new X to bounds.Right minus the old Right. Example:
                // bounds 0, 0, 200, 24 give an image at X 2 and text from 24 to 200; mirrored, the
                // image moves to X 178 and the text to X 0.
                imgRect.X = bounds.Right - imgRect.Right;
                textRect.X = bounds.Right - textRect.Right;
                flags |= TextFormatFlags.RightToLeft;
                flags |= TextFormatFlags.Right;
            }
            if (image != null)
            {
                // The image is scaled into the square inside the interpolation scope.
                using (new InterpolationModeGraphics(g))
                {
                    g.DrawImage(image, imgRect, 0, 0, image.Width, image.Height, GraphicsUnit.Pixel);
                }
            }
            #region 绘宽屏列表.
            // UrlListBox rows show the item text and, when Tag holds a non-empty string, a second
            // column: under 180 pixels the item text takes the whole width, under 360 it takes
            // 180, otherwise half. The second column starts 10 pixels after the first. Example: a
            // 300-pixel text area gives 180 to the text and 110 to the Tag string. A Tag that is
            // not a string is skipped.
            if (listBox is UrlListBox)
            {
                int textWidth = 0;
                int descriptionWidth;
                if (textRect.Width < 180)
                {
                    descriptionWidth = textRect.Width;
                }
                else if (textRect.Width < 360)
                {
                    descriptionWidth = 180;
                    textWidth = textRect.Width - descriptionWidth - 10;
                }
                else
                {
                    descriptionWidth = textRect.Width / 2;
                    textWidth = textRect.Width - descriptionWidth - 10;
                }
                textRect.Width = descriptionWidth;
                TextRenderer.DrawText(g, text, e.Font, textRect, e.ForeColor, flags);
                string description = item.Tag == null ? "" : item.Tag as string;
                if (!string.IsNullOrEmpty(description))
                {
                    textRect.X += descriptionWidth + 10;
                    textRect.Width = textWidth;
                    TextRenderer.DrawText(g, description, e.Font, textRect, e.ForeColor, flags);
                }
            }
            else
            {
                TextRenderer.DrawText(g, text, e.Font, textRect, e.ForeColor, flags);
            }
            #endregion
            // The focus cue is drawn last, over text and background, only when the state includes
            // Focus.
            if ((e.State & DrawItemState.Focus) == DrawItemState.Focus)
            {
                e.DrawFocusRectangle();
            }
            #endregion
        }
        #endregion

        #region DataGridViewEx 统率器
        /// <summary>
        /// 绘 DataGridViewEx 的单元格.
        /// <param name="e">事件参数.</param>
        /// </summary>
        protected override void OnRenderDataGridViewExCell(DataGridViewExCellRenderEventArgs e)
        {
            DataGridViewCellPaintingEventArgs args = e.CellPaintingArgs;
            // Only header cells, row index -1, are drawn here; every other cell keeps the grid's
            // default painting, because Handled stays false for it.
            if (args.RowIndex == -1)
            {
                DataGridViewEx dataGridView = e.DataGridView;
                Graphics g = args.Graphics;
                Rectangle cellBounds = args.CellBounds;

                #region 绘背景.
                // The header background uses the hover colour, square and without a drawn border.
                RenderHelper.RenderBackgroundInternal(g, cellBounds, ColorTable.BackHover, ColorTable.Border, ColorTable.InnerBorder, RoundStyle.None, false, false, LinearGradientMode.Vertical);
                #endregion

                #region 手动绘边线.
                Point[] pts = new Point[3];
                // Grid lines are drawn by hand on the last pixel row and column: down the right
                // edge and along the bottom, or down the left edge and along the bottom for
                // right-to-left.
                if (dataGridView.RightToLeft == RightToLeft.Yes)
                {
                    pts[0] = new Point(cellBounds.Left, cellBounds.Top);
                    pts[1] = new Point(cellBounds.Left, cellBounds.Bottom - 1);
                    pts[2] = new Point(cellBounds.Right - 1, cellBounds.Bottom - 1);
                }
                else
                {
                    pts[0] = new Point(cellBounds.Right - 1, cellBounds.Top);
                    pts[1] = new Point(cellBounds.Right - 1, cellBounds.Bottom - 1);
                    pts[2] = new Point(cellBounds.Left, cellBounds.Bottom - 1);
                }
                using (Pen pen = new Pen(dataGridView.GridColor))
                {
                    g.DrawLines(pen, pts);
                }
                #endregion

                #region 其他绘制作为.
                // Content, error icon, focus and selection background are painted by the grid
                // itself, leaving out background and border; Handled then stops the default
                // drawing from painting over the result.
                DataGridViewPaintParts paintParts = DataGridViewPaintParts.ContentForeground | DataGridViewPaintParts.ErrorIcon | DataGridViewPaintParts.Focus | DataGridViewPaintParts.SelectionBackground;
                args.Paint(args.ClipBounds, paintParts);
                args.Handled = true;
                #endregion
            }
        }

        /// <summary>
        /// 初始化 DataGridViewEx.
        /// </summary>
        /// <param name="dataGridView">DataGridViewEx.</param>
        public override void InitDataGridViewEx(DataGridViewEx dataGridView)
        {
            // The colours are copied into the grid's properties, so later changes to the table
            // reach the grid only when this runs again.
            dataGridView.GridColor = ColorTable.Border;
            dataGridView.AlternatingRowsDefaultCellStyle.BackColor = ColorTable.BackNormal;
            dataGridView.RowsDefaultCellStyle.SelectionBackColor = ColorTable.BackHover;
        }
        #endregion

        #region TabControlEx 统率器
        /// <summary>
        /// 绘 TabPage 区域.
        /// <param name="e">事件参数.</param>
        /// </summary>
        protected override void OnRenderTabControlExTabPages(TabControlExTabPagesRenderEventArgs e)
        {
            TabControlEx tabControl = e.TabControl;
            Graphics g = e.Graphics;
            TabControl.TabPageCollection pages = tabControl.TabPages;
            Rectangle clip = tabControl.ClientRectangle;
            // The mouse position is read once and converted to client coordinates; it decides
            // hover and the close cross colour for every tab.
            Point mousePoint = tabControl.PointToClient(Control.MousePosition);
            bool drawCloseButton = tabControl.DrawCloseButton;
            using (new SmoothingModeGraphics(g))
            {
                // Unselected tabs that intersect the client area are drawn first and the selected
                // tab last, so its border and page outline lie over its neighbours; the selected
                // tab is never drawn as hovered.
                for (int i = 0; i < tabControl.TabCount; i++)
                {
                    if (i == tabControl.SelectedIndex)
                    {
                        continue;
                    }
                    Rectangle rect = tabControl.GetTabRect(i);
                    if (clip.IntersectsWith(rect))
                    {
                        TabPage tabPage = pages[i];
                        bool hover = rect.Contains(mousePoint);
                        // Tab images are looked up from the control's ImageList by the page's
                        // index or key.
                        Image image = ImageListHelper.GetImage(tabControl.ImageList, tabPage.ImageIndex, tabPage.ImageKey);
                        RenderTabPage(g, tabControl, tabPage, image, rect, mousePoint, clip, hover, false, drawCloseButton);
                    }
                }
                // With SelectedIndex -1 only the unselected loop draws.
                if (tabControl.SelectedIndex != -1)
                {
                    TabPage tabPage = tabControl.SelectedTab;
                    Rectangle rect = tabControl.GetTabRect(tabControl.SelectedIndex);
                    Image image = ImageListHelper.GetImage(tabControl.ImageList, tabPage.ImageIndex, tabPage.ImageKey);
                    RenderTabPage(g, tabControl, tabPage, image, rect, mousePoint, clip, false, true, drawCloseButton);
                }
            }
        }

        /// <summary>
        /// 绘 UpDown 按钮.
        /// <param name="e">事件参数.</param>
        /// </summary>
        protected override void OnRenderTabControlExUpDownButton(TabControlExUpDownButtonRenderEventArgs e)
        {
            Graphics g = e.Graphics;
            Rectangle clip = e.ClipRectangle;
            ControlState controlState = e.ControlState;
            bool hoverUpButton = e.MouseInUpButton;
            Color leftBackColor = ColorTable.Back;
            Color rightBackColor = ColorTable.Back;
            Color borderColor = ColorTable.Border;
            Color innerBorderColor = Color.Transparent;
            Color arrowColor = ColorTable.Fore;
            // The area is split into two buttons, each half the width minus 6 and starting 6
            // pixels down; the right one begins 1 pixel after the left. Example: a 40-pixel area
            // at X 0 gives buttons at 3 and 18, each 14 wide.
            Rectangle leftRect = clip;
            leftRect.X += 3;
            leftRect.Y += 6;
            leftRect.Width = clip.Width / 2 - 6;
            leftRect.Height -= 6;
            Rectangle rightRect = clip;
            rightRect.X = leftRect.Right + 1;
            rightRect.Y += 6;
            rightRect.Width = (clip.Width / 2) - 6;
            rightRect.Height -= 6;
            // Only the button under the mouse takes the hover or pressed colour; the other keeps
            // Back.
            if (hoverUpButton)
            {
                switch (controlState)
                {
                    case ControlState.Hover:
                        leftBackColor = ColorTable.BackHover;
                        break;
                    case ControlState.Pressed:
                        leftBackColor = ColorTable.BackPressed;
                        break;
                }
            }
            else
            {
                switch (controlState)
                {
                    case ControlState.Hover:
                        rightBackColor = ColorTable.BackHover;
                        break;
                    case ControlState.Pressed:
                        rightBackColor = ColorTable.BackPressed;
                        break;
                }
            }

            using (new SmoothingModeGraphics(g))
            {
                RenderTabControlUpDownButton(g, leftRect, leftBackColor, borderColor, innerBorderColor, arrowColor, ArrowDirection.Left);
                RenderTabControlUpDownButton(g, rightRect, rightBackColor, borderColor, innerBorderColor, arrowColor, ArrowDirection.Right);
            }
        }

        /// <summary>
        /// 绘 Tab 的内容.
        /// <param name="g">画板.</param>
        /// <param name="tabControl">TabControlEx.</param>
        /// <param name="image">Tab 上面的图片对象.</param>
        /// <param name="tabRect">整个 Tab 的区域.</param>
        /// <param name="mousePoint">鼠标位置点.</param>
        /// <param name="tabControlRect">整个 TabControlEx 的区域.</param>
        /// <param name="hover">是否鼠标停留.</param>
        /// <param name="selected">是否选择状态.</param>
        /// <param name="drawCloseButton">是否绘制关闭按钮.</param>
        /// </summary>
        private void RenderTabPage(Graphics g, TabControlEx tabControl, TabPage tabPage, Image image, Rectangle tabRect, Point mousePoint, Rectangle tabControlRect, bool hover, bool selected, bool drawCloseButton)
        {
            // Tabs use BackHover, or BackPressed when hovered. Unselected tabs get a four-stop
            // vertical gradient built around that colour.
            Color begin = ColorTable.BackHover;
            if (hover)
            {
                begin = ColorTable.BackPressed;
            }
            using (GraphicsPath tabPath = GetTabPath(tabRect, selected))
            {
                #region 绘未选择状态的背景.
                if (!selected)
                {
                    using (LinearGradientBrush brush = new LinearGradientBrush(tabRect, Color.Transparent, Color.Transparent, LinearGradientMode.Vertical))
                    {
                        brush.InterpolationColors = new ColorBlend() { Positions = new float[] { 0F, 0.45F, 0.5F, 1F }, Colors = new Color[] { RenderHelper.GetColor(begin, 0, 35, 24, 9), RenderHelper.GetColor(begin, 0, 13, 8, 3), begin, RenderHelper.GetColor(begin, 0, 35, 24, 9) } };
                        g.FillPath(brush, tabPath);
                    }
                }
                #endregion
                else
                {
                    // The selected tab starts at the tab colour at the top and reaches white at
                    // the bottom, half way by 30 percent of its height.
                    using (LinearGradientBrush brush = new LinearGradientBrush(tabRect, begin, Color.White, 90F))
                    {
                        Blend blend = new Blend()
                        {
                            Positions = new float[] { 0F, 0.3F, 1F },
                            Factors = new float[] { 0F, 0.5F, 1F }
                        };
                        brush.Blend = blend;
                        g.FillPath(brush, tabPath);
                    }
                }
                #region 绘选择的时候的边线...
                // For the selected tab the open tab outline is extended around the page area
                // before the single stroke, so tab and page border form one line.
                if (selected)
                {
                    GetBorderPath(tabPath, tabRect, tabControlRect);
                }
                using (Pen pen = new Pen(ColorTable.Border))
                using (new SmoothingModeGraphics(g))
                {
                    g.DrawPath(pen, tabPath);
                }
                #endregion

                // The top 45 percent of the tab gets a white gloss only when the tab colour's
                // alpha is above 80; the brush rectangle is 1 pixel larger than the path on every
                // side.
                if (begin.A > 80)
                {
                    Rectangle rt = tabRect;
                    rt.Height = (int)(rt.Height * 0.45f);
                    //用于绘鼠标移上去或者选择状态的亮度...
                    using (GraphicsPath path = GraphicsPathHelper.CreatePath(rt, 8, RoundStyle.Top, false))
                    {
                        rt.Inflate(1, 1);
                        using (LinearGradientBrush lgb = new LinearGradientBrush(rt, Color.FromArgb(200, Color.White), Color.FromArgb(60, Color.White), 90))
                        {
                            rt.Inflate(-1, -1);
                            g.FillPath(lgb, path);
                        }
                    }
                }
            }

            #region 绘关闭按钮...
            if (drawCloseButton)
            {
                // The close cross is an 8-pixel square starting 2 pixels inside the rectangle from
                // GetCloseButtonRect, drawn as two 2-pixel diagonals, red while the mouse is
                // inside it.
                Rectangle closeButtonRect = tabControl.GetCloseButtonRect(tabRect);
                closeButtonRect.X += 2;
                closeButtonRect.Y += 2;
                closeButtonRect.Width = 8;
                closeButtonRect.Height = 8;
                bool containsCloseBox = closeButtonRect.Contains(mousePoint);
                Color flagColor = containsCloseBox ? Color.Red : ColorTable.Fore;
                using (GraphicsPath path = new GraphicsPath())
                {
                    path.AddLine(closeButtonRect.X, closeButtonRect.Y, closeButtonRect.Right, closeButtonRect.Bottom);
                    path.CloseFigure();
                    path.AddLine(closeButtonRect.Right, closeButtonRect.Y, closeButtonRect.X, closeButtonRect.Bottom);
                    path.CloseFigure();
                    using (Pen pen = new Pen(flagColor, 2F))
                    {
                        g.DrawPath(pen, path);
                    }
                }
            }
            #endregion

            #region 绘制图片...
            if (image != null)
            {
                // The image sits 3 pixels from the tab's left, vertically centred, and the text
                // area then starts 3 pixels after it with the right edge unchanged. Example: a tab
                // at X 10, 100 wide, with a 16-pixel image puts the image at 13 and text from 32,
                // 78 wide.
                Rectangle imageRect = new Rectangle(tabRect.X + 3, tabRect.Y + (tabRect.Height - image.Height) / 2, image.Width, image.Height);
                g.DrawImage(image, imageRect);
                tabRect.Width -= imageRect.Right + 3 - tabRect.X;
                tabRect.X = imageRect.Right + 3;
            }
            #endregion

            #region 绘制文本...
            if (!string.IsNullOrEmpty(tabPage.Text))
            {
                Font font = tabPage.Font;
                bool newFont = false;
                // The selected tab's text is bold in a font created here and disposed afterwards;
                // with a close button the text area loses 19 pixels and is left-aligned, otherwise
                // centred.
                if (selected)
                {
                    font = new Font(font, font.Style | FontStyle.Bold);
                    newFont = true;
                }
                if (drawCloseButton)
                {
                    tabRect.Width -= 19;
                }
                // Text is drawn with DrawString in the page's ForeColor, on one line with a
                // character ellipsis; the format is disposed after drawing.
                StringFormat format = new StringFormat()
                {
                    FormatFlags = StringFormatFlags.NoWrap,
                    Trimming = StringTrimming.EllipsisCharacter,
                    Alignment = drawCloseButton ? StringAlignment.Near : StringAlignment.Center,
                    LineAlignment = StringAlignment.Center
                };
                using (Brush brush = new SolidBrush(tabPage.ForeColor))
                {
                    g.DrawString(tabPage.Text, font, brush, tabRect, format);
                }
                format.Dispose();
                if (newFont)
                {
                    font.Dispose();
                }
            }
            #endregion
        }

        /// <summary>
        /// 获取选择时的边线图形路径.
        /// <param name="path">当前的图形路径.</param>
        /// <param name="tabRect">整个 Tab 的区域.</param>
        /// <param name="tabControlRect">整个 TabControlEx 的区域.</param>
        /// </summary>
        private void GetBorderPath(GraphicsPath path, Rectangle tabRect, Rectangle tabControlRect)
        {
            // When the tab lies fully inside the control, lines run from the tab's bottom-right
            // along the tab bottom to the right edge, down, across the bottom, up, and back to the
            // tab's left, leaving the tab bottom open. Otherwise a rectangle from the tab bottom
            // to the control bottom is added instead.
            if (tabControlRect.Contains(tabRect))
            {
                //没有滚动条的情况.
                path.AddLine(tabRect.Right, tabRect.Bottom - 1, tabControlRect.Right - 1, tabRect.Bottom - 1);
                path.AddLine(tabControlRect.Right - 1, tabRect.Bottom - 1, tabControlRect.Right - 1, tabControlRect.Bottom - 1);
                path.AddLine(tabControlRect.Right - 1, tabControlRect.Bottom - 1, tabControlRect.X, tabControlRect.Bottom - 1);
                path.AddLine(tabControlRect.X, tabControlRect.Bottom - 1, tabControlRect.X, tabRect.Bottom - 1);
                path.AddLine(tabControlRect.X, tabRect.Bottom - 1, tabRect.X, tabRect.Bottom - 1);
            }
            else
            {
                //有滚动条的情况.
                path.ClearMarkers();
                path.AddRectangle(new Rectangle(
                    tabControlRect.X,
                    tabRect.Bottom - 1,
                    tabControlRect.Width - 1,
                    tabControlRect.Height - 1
                    ));
            }
        }

        /// <summary>
        /// 获取 Tab 的图形路径.
        /// <param name="tabRect">Tab 的区域.</param>
        /// <param name="selected">是否选择状态.</param>
        /// <returns>生成的图形路径对象.</returns>
        /// </summary>
        private GraphicsPath GetTabPath(Rectangle tabRect, bool selected)
        {
            // The path is open: up the left side, an arc of radius 4 at each top corner, down the
            // right side; the bottom is left out so GetBorderPath can continue from the
            // bottom-right point.
            GraphicsPath path = new GraphicsPath();
            path.AddLine(tabRect.X, tabRect.Bottom, tabRect.X, tabRect.Y + 4);
            path.AddArc(tabRect.X, tabRect.Y, 8, 8, 180F, 90F);
            path.AddArc(tabRect.Right - 8, tabRect.Y, 8, 8, 270F, 90F);
            path.AddLine(tabRect.Right, tabRect.Y + 4, tabRect.Right, tabRect.Bottom);
            return path;
        }

        /// <summary>
        /// 绘 UpDown 按钮的内容.
        /// <param name="g">画板.</param>
        /// <param name="rect">按钮的区域.</param>
        /// <param name="baseColor">基色.</param>
        /// <param name="borderColor">边线颜色.</param>
        /// <param name="innerBorderColor">底线颜色.</param>
        /// <param name="arrowColor">箭头颜色.</param>
        /// <param name="direction">绘制的方向.</param>
        /// </summary>
        private void RenderTabControlUpDownButton(Graphics g, Rectangle rect, Color baseColor, Color borderColor, Color innerBorderColor, Color arrowColor, ArrowDirection direction)
        {
            // Each scroll button has rounded corners of radius 6 and an arrow in the given
            // direction.
            RenderHelper.RenderBackgroundInternal(g, rect, baseColor, borderColor, innerBorderColor, RoundStyle.All, 6, true, false, LinearGradientMode.Vertical);
            using (SolidBrush brush = new SolidBrush(arrowColor))
            {
                RenderHelper.RenderArrowInternal(g, rect, direction, brush);
            }
        }
        #endregion

        #region Public Draw Methods
        /// <summary>
        /// 绘图像.
        /// <param name="e">事件参数.</param>
        /// </summary>
        protected override void OnRenderImage(ImageRenderEventArgs e)
        {
            Image image = e.Image;
            // A null image draws nothing; with MakeTransparent the Transparent colour goes to
            // RenderHelper too.
            if (image != null)
            {
                Graphics g = e.Graphics;
                Rectangle rect = e.ClipRectangle;
                if (e.MakeTransparent)
                {
                    RenderHelper.RenderImage(g, image, rect, e.Transparent);
                }
                else
                {
                    RenderHelper.RenderImage(g, image, rect);
                }
            }
        }

        /// <summary>
        /// 绘文本.
        /// <param name="e">事件参数.</param>
        /// </summary>
        protected override void OnRenderText(TextRenderEventArgs e)
        {
            string text = e.Text;
            // Null or empty text draws nothing.
            if (!string.IsNullOrEmpty(text))
            {
                TextRenderer.DrawText(e.Graphics, text, e.Font, e.ClipRectangle, e.TextColor, e.FormatFlags);
            }
        }

        /// <summary>
        /// 绘边框.
        /// <param name="e">事件参数.</param>
        /// </summary>
        protected override void OnRenderBorder(BorderRenderEventArgs e)
        {
            Graphics g = e.Graphics;
            Rectangle rect = e.ClipRectangle;
            RoundStyle roundStyle = e.RoundStyle;
            int radius = e.Radius;
            bool drawInnerBorder = e.DrawInnerBorder;
            // Square corners or a zero radius use ControlPaint's solid border; otherwise rounded
            // paths are stroked. Either way the optional inner border sits 1 pixel in and uses
            // InnerBorder.
            if (roundStyle == RoundStyle.None || radius == 0)
            {
                ControlPaint.DrawBorder(g, rect, ColorTable.Border, ButtonBorderStyle.Solid);
                if (drawInnerBorder)
                {
                    rect.Inflate(-1, -1);
                    ControlPaint.DrawBorder(g, rect, ColorTable.InnerBorder, ButtonBorderStyle.Solid);
                }
            }
            else
            {
                using (GraphicsPath borderPath = GraphicsPathHelper.CreatePath(rect, radius, roundStyle, true))
                {
                    using (Pen pen = new Pen(ColorTable.Border))
                    {
                        g.DrawPath(pen, borderPath);
                    }
                }
                if (drawInnerBorder)
                {
                    rect.Inflate(-1, -1);
                    using (GraphicsPath path = GraphicsPathHelper.CreatePath(rect, radius, roundStyle, true))
                    {
                        using (Pen pen = new Pen(ColorTable.InnerBorder))
                        {
                            g.DrawPath(pen, path);
                        }
                    }
                }
            }
        }
        #endregion

        #region Private Helper Methods
        /// <summary>
        /// 创建关闭盒子的路径.
        /// <param name="rect">盒子的矩形区域.</param>
        /// <returns>生成的图形路径.</returns>
        /// </summary>
        private GraphicsPath CreateCloseFlagPath(Rectangle rect)
        {
            // The close glyph is one closed 12-point X spanning 6 pixels either side of the centre
            // horizontally and 4 vertically, with arms 4 pixels wide.
            PointF center = new PointF(rect.X + rect.Width / 2F, rect.Y + rect.Height / 2F);
            GraphicsPath path = new GraphicsPath();
            path.AddLine(center.X, center.Y - 2, center.X - 2, center.Y - 4);
            path.AddLine(center.X - 2, center.Y - 4, center.X - 6, center.Y - 4);
            path.AddLine(center.X - 6, center.Y - 4, center.X - 2, center.Y);
            path.AddLine(center.X - 2, center.Y, center.X - 6, center.Y + 4);
            path.AddLine(center.X - 6, center.Y + 4, center.X - 2, center.Y + 4);
            path.AddLine(center.X - 2, center.Y + 4, center.X, center.Y + 2);
            path.AddLine(center.X, center.Y + 2, center.X + 2, center.Y + 4);
            path.AddLine(center.X + 2, center.Y + 4, center.X + 6, center.Y + 4);
            path.AddLine(center.X + 6, center.Y + 4, center.X + 2, center.Y);
            path.AddLine(center.X + 2, center.Y, center.X + 6, center.Y - 4);
            path.AddLine(center.X + 6, center.Y - 4, center.X + 2, center.Y - 4);
            path.CloseFigure();
            return path;
        }

        /// <summary>
        /// 创建最小化盒子的路径.
        /// <param name="rect">盒子的矩形区域.</param>
        /// <returns>生成的图形路径.</returns>
        /// </summary>
        private GraphicsPath CreateMinimizeFlagPath(Rectangle rect)
        {
            PointF center = new PointF(rect.X + rect.Width / 2F, rect.Y + rect.Height / 2F);
            GraphicsPath path = new GraphicsPath();
            path.AddRectangle(new RectangleF(center.X - 5F, center.Y, 10F, 3F));
            return path;
        }

        /// <summary>
        /// 创建最大化盒子的路径.
        /// <param name="rect">盒子的矩形区域.</param>
        /// <param name="maximize">是否最大化状态.</param>
        /// <returns>生成的图形路径.</returns>
        /// </summary>
        private GraphicsPath CreateMaximizeFlagPath(Rectangle rect, bool maximize)
        {
            PointF center = new PointF(rect.X + rect.Width / 2F, rect.Y + rect.Height / 2F);
            GraphicsPath path = new GraphicsPath();
            // The restore glyph is one outline around both window shapes plus two inner figures;
            // under the path's default alternate fill mode the inner figures stay unfilled and
            // show as the window panes.
            if (maximize)
            {
                path.AddLine(center.X - 3F, center.Y - 3F, center.X - 6F, center.Y - 3F);
                path.AddLine(center.X - 6F, center.Y - 3F, center.X - 6F, center.Y + 5F);
                path.AddLine(center.X - 6F, center.Y + 5F, center.X + 3F, center.Y + 5F);
                path.AddLine(center.X + 3F, center.Y + 5F, center.X + 3F, center.Y + 1F);
                path.AddLine(center.X + 3F, center.Y + 1F, center.X + 6F, center.Y + 1F);
                path.AddLine(center.X + 6F, center.Y + 1F, center.X + 6F, center.Y - 6F);
                path.AddLine(center.X + 6F, center.Y - 6F, center.X - 3F, center.Y - 6F);
                path.CloseFigure();
                path.AddRectangle(new RectangleF(center.X - 4F, center.Y, 5F, 3F));
                path.AddLine(center.X - 1F, center.Y - 4, center.X + 4F, center.Y - 4);
                path.AddLine(center.X + 4F, center.Y - 4, center.X + 4F, center.Y - 1);
                path.AddLine(center.X + 4F, center.Y - 1, center.X + 3F, center.Y - 1);
                path.AddLine(center.X + 3F, center.Y - 1, center.X + 3F, center.Y - 3F);
                path.AddLine(center.X + 3F, center.Y - 3F, center.X - 1F, center.Y - 3F);
                path.CloseFigure();
            }
            else
            {
                // The maximize glyph is a 12 by 8 frame whose inner 6 by 3 rectangle stays
                // unfilled under alternate fill.
                path.AddRectangle(new RectangleF(center.X - 6F, center.Y - 4F, 12F, 8F));
                path.AddRectangle(new RectangleF(center.X - 3F, center.Y - 1F, 6F, 3F));
            }
            return path;
        }

        /// <summary>
        /// 绘窗体中的第一个图标的区域.
        /// <param name="g">画板.</param>
        /// <param name="rect">第一个图标的区域.</param>
        /// </summary>
        private void RenderFirstBoxBorder(Graphics g, Rectangle rect)
        {
            // The first box gets its right and bottom edges and a rounded bottom-left corner of
            // radius 4 in FormBorder, then the same shape 1 pixel in with translucent white as a
            // highlight.
            using (GraphicsPath path = new GraphicsPath())
            {
                path.AddLine(rect.Right, rect.Top, rect.Right, rect.Bottom);
                path.AddLine(rect.Right, rect.Bottom, rect.Left + 4, rect.Bottom);
                path.AddArc(rect.Left, rect.Bottom - 8, 8, 8, 90f, 90f);
                path.AddLine(rect.Left, rect.Bottom - 4, rect.Left, rect.Top);
                using (Pen pen = new Pen(ColorTable.FormBorder))
                {
                    g.DrawPath(pen, path);
                }
            }
            rect.Inflate(-1, -1);
            using (GraphicsPath path = new GraphicsPath())
            {
                path.AddLine(rect.Right, rect.Top, rect.Right, rect.Bottom);
                path.AddLine(rect.Right, rect.Bottom, rect.Left + 4, rect.Bottom);
                path.AddArc(rect.Left, rect.Bottom - 8, 8, 8, 90f, 90f);
                path.AddLine(rect.Left, rect.Bottom - 4, rect.Left, rect.Top);
                using (Pen pen = new Pen(Color.FromArgb(100, Color.White)))
                {
                    g.DrawPath(pen, path);
                }
            }
        }

        /// <summary>
        /// 绘窗体中的单个图标的区域.
        /// <param name="g">画板.</param>
        /// <param name="rect">单个图标的区域.</param>
        /// </summary>
        private void RenderNoneBoxBorder(Graphics g, Rectangle rect)
        {
            // A lone box gets a FormBorder line along its bottom and translucent white lines
            // inside its left, bottom and right edges.
            using (Pen pen = new Pen(ColorTable.FormBorder))
            {
                g.DrawLine(pen, rect.Left, rect.Bottom, rect.Right, rect.Bottom);
                pen.Color = Color.FromArgb(128, Color.White);
                g.DrawLine(pen, rect.Left + 1, rect.Top + 1, rect.Left + 1, rect.Bottom - 1);
                g.DrawLine(pen, rect.Left, rect.Bottom - 1, rect.Right, rect.Bottom - 1);
                g.DrawLine(pen, rect.Right - 1, rect.Top + 1, rect.Right - 1, rect.Bottom - 1);
            }
        }

        /// <summary>
        /// 绘窗体中的最后一个图标的区域.
        /// <param name="g">画板.</param>
        /// <param name="rect">最后一个图标的区域.</param>
        /// </summary>
        private void RenderLastBoxBorder(Graphics g, Rectangle rect)
        {
            // The last box mirrors the first: a rounded bottom-right corner and a square
            // bottom-left.
            using (GraphicsPath path = new GraphicsPath())
            {
                path.AddLine(rect.Right, rect.Top, rect.Right, rect.Bottom - 4);
                path.AddArc(rect.Right - 8, rect.Bottom - 8, 8, 8, 0f, 90f);
                path.AddLine(rect.Right - 4, rect.Bottom, rect.Left, rect.Bottom);
                path.AddLine(rect.Left, rect.Bottom, rect.Left, rect.Top);
                using (Pen pen = new Pen(ColorTable.FormBorder))
                {
                    g.DrawPath(pen, path);
                }
            }
            rect.Inflate(-1, -1);
            using (GraphicsPath path = new GraphicsPath())
            {
                path.AddLine(rect.Right, rect.Top, rect.Right, rect.Bottom - 4);
                path.AddArc(rect.Right - 8, rect.Bottom - 8, 8, 8, 0f, 90f);
                path.AddLine(rect.Right - 4, rect.Bottom, rect.Left, rect.Bottom);
                path.AddLine(rect.Left, rect.Bottom, rect.Left, rect.Top);
                using (Pen pen = new Pen(Color.FromArgb(100, Color.White)))
                {
                    g.DrawPath(pen, path);
                }
            }
        }

        /// <summary>
        /// 绘窗体中全部图标的区域.
        /// <param name="g">画板.</param>
        /// <param name="rect">全部图标的区域.</param>
        /// </summary>
        private void RenderAllBoxBorder(Graphics g, Rectangle rect)
        {
            // A box that is both first and last rounds both bottom corners; the path joins the two
            // arcs to form the bottom edge.
            using (GraphicsPath path = new GraphicsPath())
            {
                path.AddLine(rect.Right, rect.Top, rect.Right, rect.Bottom - 4);
                path.AddArc(rect.Right - 8, rect.Bottom - 8, 8, 8, 0f, 90f);
                path.AddArc(rect.Left, rect.Bottom - 8, 8, 8, 90f, 90f);
                path.AddLine(rect.Left, rect.Bottom - 4, rect.Left, rect.Top);
                using (Pen pen = new Pen(ColorTable.FormBorder))
                {
                    g.DrawPath(pen, path);
                }
            }
            rect.Inflate(-1, -1);
            using (GraphicsPath path = new GraphicsPath())
            {
                path.AddLine(rect.Right, rect.Top, rect.Right, rect.Bottom - 4);
                path.AddArc(rect.Right - 8, rect.Bottom - 8, 8, 8, 0f, 90f);
                path.AddArc(rect.Left, rect.Bottom - 8, 8, 8, 90f, 90f);
                path.AddLine(rect.Left, rect.Bottom - 4, rect.Left, rect.Top);
                using (Pen pen = new Pen(Color.FromArgb(100, Color.White)))
                {
                    g.DrawPath(pen, path);
                }
            }
        }

        /// <summary>
        /// 绘窗体中图标的区域边框.
        /// <param name="g">画板.</param>
        /// <param name="rect">图标区域.</param>
        /// <param name="boxOrder">图标顺序.</param>
        /// </summary>
        private void RenderBoxBorder(Graphics g, Rectangle rect, BoxOrder boxOrder)
        {
            // Orders not listed draw no border.
            switch (boxOrder)
            {
                default:
                    return;
                case BoxOrder.None:
                    RenderNoneBoxBorder(g, rect);
                    return;
                case BoxOrder.First:
                    RenderFirstBoxBorder(g, rect);
                    return;
                case BoxOrder.Last:
                    RenderLastBoxBorder(g, rect);
                    return;
                case BoxOrder.All:
                    RenderAllBoxBorder(g, rect);
                    return;
            }
        }

        /// <summary>
        /// 绘窗体中图标的区域背景.
        /// <param name="g">画板.</param>
        /// <param name="rect">图标区域.</param>
        /// <param name="state">当前的状态(渲染用).</param>
        /// <param name="boxStyle">图标样式.</param>
        /// <param name="order">图标顺序.</param>
        /// </summary>
        private void RenderBoxBackground(Graphics g, Rectangle rect, ControlState state, ControlBoxStyle boxStyle, BoxOrder order)
        {
            // Colour-select boxes and boxes in Normal state get no background. The close box uses
            // its own hover and pressed colours, the other boxes the shared control box colours.
            if (boxStyle == ControlBoxStyle.ColorSelect)
            {
                return;
            }
            Color begin = Color.Empty;
            if (boxStyle == ControlBoxStyle.Close)
            {
                begin = Color.FromArgb(128, 0, 0);
                if (state == ControlState.Pressed)
                {
                    begin = ColorTable.ControlCloseBoxPressed;
                }
                else if (state == ControlState.Hover)
                {
                    begin = ColorTable.ControlCloseBoxHover;
                }
                else
                {
                    return;
                }
            }
            else if (state == ControlState.Pressed)
            {
                begin = ColorTable.ControlBoxPressed;
            }
            else if (state == ControlState.Hover)
            {
                begin = ColorTable.ControlBoxHover;
            }
            else
            {
                return;
            }

            RoundStyle roundStyle = RoundStyle.None;
            // The background starts 2 pixels down, rounds only the bottom corners that match the
            // box's place in the row, and then gets a white gloss over its upper half, alpha 150
            // fading to transparent. Example: a 30-pixel box is filled over 28 pixels from y + 2,
            // with the gloss over the top 14.
            rect.Y += 2;
            rect.Height -= 2;
            switch (order)
            {
                case BoxOrder.All:
                    roundStyle = RoundStyle.Bottom;
                    break;
                case BoxOrder.First:
                    roundStyle = RoundStyle.BottomLeft;
                    break;
                case BoxOrder.Last:
                    roundStyle = RoundStyle.BottomRight;
                    break;
                case BoxOrder.None:
                    roundStyle = RoundStyle.None;
                    break;
            }

            using (GraphicsPath path = GraphicsPathHelper.CreatePath(rect, 8, roundStyle, false))
            {
                using (SolidBrush brush = new SolidBrush(begin))
                {
                    g.FillPath(brush, path);
                }
            }
            rect.Height /= 2;
            using (LinearGradientBrush brush = new LinearGradientBrush(rect, Color.FromArgb(150, Color.White), Color.Transparent, LinearGradientMode.Vertical))
            {
                g.FillRectangle(brush, rect);
            }
        }
        #endregion
    }
}
