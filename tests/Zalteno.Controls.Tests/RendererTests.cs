/*
 * Exercises the painting layer by drawing controls and renderer parts onto bitmaps and checking
 * exact pixel colours. It also tests the helpers behind that layer: colour tables derived from a
 * base colour, HSL conversion, rounded path geometry, outlined and extruded text, link parsing and
 * alignment mapping. RendererManager.Renderer is process-wide state, so the test that replaces it
 * puts the previous renderer back in a finally block. Every bitmap, Graphics, form and path is
 * created inside a using block and disposed there.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Xunit;
using Zalteno.Controls;
using Zalteno.Controls.ColorManager;
using Zalteno.Controls.Core;
using Zalteno.Controls.Drawing;

namespace Zalteno.Controls.Tests
{
    /// <summary>
    /// Each test builds its own renderer, canvas or form, and the tests share no fields.
    /// </summary>
    public class RendererTests
    {
        // A ToolStrip painted by ColorRenderer takes its background from the colour table
        // and shows the dotted grip (SetPixel through the native stand-in).
        [Fact]
        public void ToolStripSkin_DrawsTableBackgroundAndGripDots()
        {
            // A SeaGreen base colour makes the expected background depend on the table, not on a
            // default blue.
            ColorRenderer renderer = new ColorRenderer(Color.SeaGreen);
            using (ToolStrip toolStrip = new ToolStrip())
            using (Bitmap bmp = new Bitmap(300, 25))
            {
                toolStrip.Renderer = renderer;
                toolStrip.GripStyle = ToolStripGripStyle.Visible;
                // Sizing the strip to the bitmap makes DrawToBitmap fill the whole 300x25 canvas
                // with the strip.
                toolStrip.Size = bmp.Size;
                toolStrip.Items.Add(new ToolStripButton("Button"));
                toolStrip.DrawToBitmap(bmp, new Rectangle(Point.Empty, bmp.Size));

                // Pixel (290,12) lies mid-height near the right end, past the single button, so
                // only the background fill reaches it and it must equal Base exactly.
                Assert.Equal(renderer.ColorTable.Base.ToArgb(), bmp.GetPixel(290, 12).ToArgb());
                // The grip colour is Base darkened by 0.3 through ControlPaint.Dark, and the
                // comparison is exact ARGB, so the renderer has to produce this same value.
                int dark = ControlPaint.Dark(renderer.ColorTable.Base, 0.3f).ToArgb();
                int dots = 0;
                // A visible grip sits at the left end of a horizontal strip, so only the first 8
                // columns are scanned, over the full height.
                for (int x = 0; x < 8; x++)
                {
                    for (int y = 0; y < bmp.Height; y++)
                    {
                        if (bmp.GetPixel(x, y).ToArgb() == dark)
                        {
                            dots++;
                        }
                    }
                }
                // Only a minimum of four dark pixels is required, so the dot spacing can change
                // without failing the test.
                Assert.True(dots >= 4, "grip dots: " + dots);
            }
        }

        // The base colour gives the palette; it stays readable (dark text, light fills, darker borders).
        [Fact]
        public void BaseColour_ChangesPalette_AndKeepsItReadable()
        {
            // The parameterless ColorRenderer gives the table called blue here; the style-2 table
            // comes from ColorStyle2Renderer.
            DefaultColorTable blue = new ColorRenderer().ColorTable;
            DefaultColorTable green = new ColorRenderer(Color.SeaGreen).ColorTable;
            Style2ColorTable style2 = new ColorStyle2Renderer().Style2ColorTable;

            Assert.NotEqual(blue.Base, green.Base);
            Assert.NotEqual(blue.BackHover, green.BackHover);
            Assert.NotEqual(blue.Border, green.Border);
            // HSLColor.Hue uses degrees like Color.GetHue, so the derived Base must keep
            // SeaGreen's hue within 10 degrees either way.
            Assert.InRange(new HSLColor(green.Base).Hue, Color.SeaGreen.GetHue() - 10, Color.SeaGreen.GetHue() + 10);
            Assert.NotEqual(blue.CaptionActive, style2.CaptionActive);
            // The property name CaprtionActiveMiddle is used as the table spells it; its value
            // must differ from CaptionActive.
            Assert.NotEqual(style2.CaptionActive, style2.CaprtionActiveMiddle);
            Style2ColorTable greenStyle2 = new ColorStyle2Renderer(Color.SeaGreen).Style2ColorTable;
            // Changing the base colour also moves the middle caption colour of the style-2 table.
            Assert.NotEqual(style2.CaprtionActiveMiddle, greenStyle2.CaprtionActiveMiddle);

            // The style-2 table fits in a DefaultColorTable array, so the same readability rules
            // are checked on all three tables.
            foreach (DefaultColorTable table in new DefaultColorTable[] { blue, green, style2 })
            {
                Assert.True(table.Fore.GetBrightness() < 0.3f);
                foreach (Color back in new Color[] { table.Back, table.Base, table.BackNormal, table.BackHover })
                {
                    // With Fore at brightness 0.2, for example, every background must be brighter
                    // than 0.7.
                    Assert.True(back.GetBrightness() - table.Fore.GetBrightness() > 0.5f, back.ToString());
                }
                // The border must be at least 0.2 darker than Base, so a Base of 0.8 needs a
                // border below 0.6.
                Assert.True(table.Border.GetBrightness() < table.Base.GetBrightness() - 0.2f);
            }
        }

        /// <summary>
        /// Counts OnPaint calls, so the test can see a repaint after the renderer switch.
        /// </summary>
        private class PaintCountingSkinForm : SkinForm
        {
            public int Paints;

            protected override void OnPaint(PaintEventArgs e)
            {
                Paints++;
                base.OnPaint(e);
            }
        }

        // Setting the renderer raises RendererChanged and skinned forms take the new colours.
        [Fact]
        public void SettingRenderer_RaisesRendererChanged_AndReskinsForms()
        {
            // The renderer is static shared state, saved here so the finally block can restore it
            // for the other tests.
            RendererBase old = RendererManager.Renderer;
            int raised = 0;
            EventHandler handler = delegate { raised++; };
            try
            {
                // Precondition: the default renderer is a ColorRenderer, which only holds if other
                // tests restore it.
                Assert.IsType<ColorRenderer>(old);
                using (PaintCountingSkinForm form = new PaintCountingSkinForm())
                {
                    form.Show();
                    // Pumps the queue once so the form's first paints are done before the handler
                    // and the counter start.
                    Application.DoEvents();
                    RendererManager.RendererChanged += handler;
                    ColorRenderer green = new ColorRenderer(Color.SeaGreen);
                    RendererManager.Renderer = green;
                    // The counter is cleared after the switch; repaints queued by the switch run
                    // only inside the DoEvents loop below.
                    form.Paints = 0;
                    // Polls at most 50 times with a 20 ms sleep, about one second, and stops at
                    // the first paint.
                    for (int i = 0; i < 50 && form.Paints == 0; i++)
                    {
                        Application.DoEvents();
                        System.Threading.Thread.Sleep(20);
                    }

                    // One assignment raises RendererChanged exactly once.
                    Assert.Equal(1, raised);
                    Assert.Same(green, RendererManager.Renderer);
                    // The shown form's BackColor and ForeColor now come from the new table's Back
                    // and Fore.
                    Assert.Equal(green.ColorTable.Back, form.BackColor);
                    Assert.Equal(green.ColorTable.Fore, form.ForeColor);
                    Assert.True(form.Paints > 0, "the form repaints in the new skin");
                }
            }
            finally
            {
                RendererManager.RendererChanged -= handler;
                RendererManager.Renderer = old;
            }
        }

        // Renderer parts that no control here paints, called directly on one canvas: the tool tip,
        // the tab up-down buttons (the one under the mouse lit), an image with a keyed-out colour, PopupFormEx.DrawBorder.
        [Fact]
        public void DirectRendererCalls_PaintTheirParts()
        {
            ColorRenderer renderer = new ColorRenderer();
            using (Bitmap bmp = new Bitmap(100, 90))
            using (Bitmap image = new Bitmap(4, 4))
            using (Graphics g = Graphics.FromImage(bmp))
            {
                using (Graphics ig = Graphics.FromImage(image))
                {
                    // The image is all magenta except its top-left pixel, which is blue; magenta
                    // is the colour keyed out below.
                    ig.Clear(Color.Magenta);
                }
                image.SetPixel(0, 0, Color.Blue);
                // A white canvas makes any pixel left unpainted read as white.
                g.Clear(Color.White);

                renderer.DrawToolTipEx(new ToolTipExRenderEventArgs(g, new Rectangle(0, 0, 60, 30)));
                // Both buttons are in the Hover state; they differ only in the last flag, which
                // the test comment describes as the one under the mouse.
                renderer.DrawTabControlExUpDownButton(new TabControlExUpDownButtonRenderEventArgs(g, new Rectangle(0, 30, 40, 24), ControlState.Hover, true));
                renderer.DrawTabControlExUpDownButton(new TabControlExUpDownButtonRenderEventArgs(g, new Rectangle(40, 30, 40, 24), ControlState.Hover, false));
                renderer.DrawImage(new ImageRenderEventArgs(g, image, new Rectangle(70, 0, 4, 4)) { MakeTransparent = true, Transparent = Color.Magenta });
                PopupFormEx.DrawBorder(g, new Rectangle(64, 56, 29, 29), RoundStyle.All, 8, Color.Red, Color.Blue, true);

                // Column 0 is the tool tip's left edge, so it must carry the Border colour.
                Assert.Equal(renderer.ColorTable.Border.ToArgb(), bmp.GetPixel(0, 15).ToArgb());
                // (30,15) lies inside the tool tip rectangle and must be painted.
                Assert.NotEqual(Color.White.ToArgb(), bmp.GetPixel(30, 15).ToArgb());
                // Offsets 6 and 21 from the first button's left edge must look different.
                Assert.NotEqual(bmp.GetPixel(6, 44), bmp.GetPixel(21, 44));
                // In the second button, which starts at x=40, offset 21 (x=61) matches the first
                // button's offset 6, and offset 6 (x=46) matches its offset 21.
                Assert.Equal(bmp.GetPixel(6, 44), bmp.GetPixel(61, 44));
                Assert.Equal(bmp.GetPixel(21, 44), bmp.GetPixel(46, 44));
                // The image is drawn at (70,0), so its blue pixel lands there unchanged.
                Assert.Equal(Color.Blue.ToArgb(), bmp.GetPixel(70, 0).ToArgb());
                // (73,3) was magenta in the image; keyed out, it lets the white canvas show
                // through.
                Assert.Equal(Color.White.ToArgb(), bmp.GetPixel(73, 3).ToArgb());
                // (78,56) is the middle of the border's top edge and must be red; the pixel just
                // below it must be blue.
                Assert.Equal(Color.Red.ToArgb(), bmp.GetPixel(78, 56).ToArgb());
                Assert.Equal(Color.Blue.ToArgb(), bmp.GetPixel(78, 57).ToArgb());
                // The top-left corner pixel stays white because a radius of 8 cuts that corner
                // away.
                Assert.Equal(Color.White.ToArgb(), bmp.GetPixel(64, 56).ToArgb());
            }
        }

        // CreatePath: the corners named by RoundStyle are cut by arcs, the others stay square.
        [Theory]
        [InlineData(RoundStyle.None, "")]
        [InlineData(RoundStyle.All, "TL TR BR BL")]
        [InlineData(RoundStyle.Left, "TL BL")]
        [InlineData(RoundStyle.Right, "TR BR")]
        [InlineData(RoundStyle.Top, "TL TR")]
        [InlineData(RoundStyle.Bottom, "BR BL")]
        [InlineData(RoundStyle.BottomLeft, "BL")]
        [InlineData(RoundStyle.BottomRight, "BR")]
        public void CreatePath_RoundsTheNamedCorners(RoundStyle style, string rounded)
        {
            // The rectangle is 40x30 at (10,10) and the radius is 16, so each probe point one or
            // two pixels in from a corner falls outside any arc that cuts that corner.
            Rectangle rect = new Rectangle(10, 10, 40, 30);
            using (GraphicsPath path = GraphicsPathHelper.CreatePath(rect, 16, style, false))
            {
                // For each corner, the probe point is inside the path exactly when that corner is
                // not in the expected list.
                Assert.Equal(!rounded.Contains("TL"), path.IsVisible(11, 11));
                Assert.Equal(!rounded.Contains("TR"), path.IsVisible(48, 11));
                Assert.Equal(!rounded.Contains("BR"), path.IsVisible(48, 38));
                Assert.Equal(!rounded.Contains("BL"), path.IsVisible(11, 38));
                // The centre (30,25) is inside the path for every style.
                Assert.True(path.IsVisible(30, 25));
            }
        }

        [Fact]
        public void CreatePath_RadiusZeroIsSquare_AndCorrectionKeepsOnePixelInside()
        {
            Rectangle rect = new Rectangle(0, 0, 40, 30);
            using (GraphicsPath square = GraphicsPathHelper.CreatePath(rect, 0, RoundStyle.All, false))
            using (GraphicsPath plain = GraphicsPathHelper.CreatePath(rect, 8, RoundStyle.All, false))
            using (GraphicsPath corrected = GraphicsPathHelper.CreatePath(rect, 8, RoundStyle.All, true))
            {
                // With radius 0 the path stays square, so a point one pixel from the corner is
                // inside.
                Assert.True(square.IsVisible(1, 1));
                // Without correction the bounds equal the full rectangle, 40x30.
                Assert.Equal(new Rectangle(0, 0, 40, 30), Rectangle.Round(plain.GetBounds()));
                // The correction takes one pixel off the width and height, so the bounds become
                // 39x29 and a one-pixel pen stroke stays on the rectangle's own pixels.
                Assert.Equal(new Rectangle(0, 0, 39, 29), Rectangle.Round(corrected.GetBounds()));
            }
        }

        [Fact]
        public void HslColor_RoundTripsAndUsesDegrees()
        {
            // Includes pure red, gray with zero saturation, and mixed colours; each has to survive
            // RGB to HSL and back unchanged.
            foreach (Color c in new Color[] { Color.Red, Color.SeaGreen, Color.FromArgb(51, 153, 255), Color.Gray, Color.FromArgb(200, 17, 230) })
            {
                Assert.Equal(c.ToArgb(), new HSLColor(c).Color.ToArgb());
            }

            HSLColor hsl = new HSLColor(Color.Blue);
            // Blue is hue 240 degrees, full saturation and luminance 0.5, compared to three
            // decimal places.
            Assert.Equal(240, hsl.Hue, 3);
            Assert.Equal(1, hsl.Saturation, 3);
            Assert.Equal(0.5, hsl.Luminance, 3);
            hsl.Hue = 120;
            // Hue 120 at saturation 1 and luminance 0.5 gives pure green, which is Color.Lime
            // (0,255,0).
            Assert.Equal(Color.Lime.ToArgb(), hsl.Color.ToArgb());
            hsl.Hue = 359;
            // 359 plus one is 360, which must wrap to hue 0 and give red.
            hsl.Hue++;
            Assert.Equal(Color.Red.ToArgb(), hsl.Color.ToArgb());
            hsl.Luminance = 1;
            // Luminance 1 gives white whatever the hue and saturation.
            Assert.Equal(Color.White.ToArgb(), hsl.Color.ToArgb());
            hsl.Luminance = 0.5;
            hsl.Saturation = 0;
            // Saturation 0 at luminance 0.5 gives 0.5 * 255 = 127.5, which must round to 128 on
            // each channel.
            Assert.Equal(Color.FromArgb(128, 128, 128).ToArgb(), hsl.Color.ToArgb());
        }

        // Both text strategies draw (an extrusion along one axis too), and the outline widens the measured size.
        [Fact]
        public void TextStrategies_DrawAndMeasure()
        {
            // The double outline, a diagonal extrusion (3,3) and an extrusion along one axis only
            // (4,0).
            TextStrategyBase[] strategies = new TextStrategyBase[]
            {
                new TextDoubleOutlineStrategy(Color.White, Color.Red, Color.Blue, 2, 2),
                new ExtrudeStrategy(Color.White, Color.Red, 2, 3, 3),
                new ExtrudeStrategy(Color.White, Color.Red, 2, 4, 0)
            };
            foreach (TextStrategyBase strategy in strategies)
            {
                using (Bitmap bmp = new Bitmap(160, 60))
                using (Graphics g = Graphics.FromImage(bmp))
                using (StringFormat format = new StringFormat())
                {
                    g.Clear(Color.Black);
                    // The point overload draws into the left half, the rectangle overload into the
                    // right half at x=80.
                    Assert.True(strategy.DrawString(g, FontFamily.GenericSansSerif, FontStyle.Bold, 14, "Ab", new Point(10, 10), format));
                    Assert.True(strategy.DrawString(g, FontFamily.GenericSansSerif, FontStyle.Bold, 14, "Ab", new Rectangle(80, 10, 70, 40), format));
                    // Each half must hold more than 20 non-black pixels, so both overloads
                    // actually paint.
                    Assert.True(CountNot(bmp, Color.Black, new Rectangle(0, 0, 80, 60)) > 20);
                    Assert.True(CountNot(bmp, Color.Black, new Rectangle(80, 0, 80, 60)) > 20);
                }
            }

            using (Bitmap bmp = new Bitmap(10, 10))
            using (Graphics g = Graphics.FromImage(bmp))
            using (StringFormat format = new StringFormat())
            {
                // MeasureString reports width and height through these ref arguments.
                float thinW = 0, thinH = 0, thickW = 0, thickH = 0;
                TextDoubleOutlineStrategy thin = new TextDoubleOutlineStrategy(Color.White, Color.Red, Color.Blue, 1, 1);
                TextDoubleOutlineStrategy thick = new TextDoubleOutlineStrategy(Color.White, Color.Red, Color.Blue, 4, 4);
                Assert.True(thin.MeasureString(g, FontFamily.GenericSansSerif, FontStyle.Regular, 14, "Text", new Point(5, 5), format, ref thinW, ref thinH));
                Assert.True(thick.MeasureString(g, FontFamily.GenericSansSerif, FontStyle.Regular, 14, "Text", new Point(5, 5), format, ref thickW, ref thickH));
                Assert.True(thinW > 20 && thinH > 10);
                // Going from outline widths 1,1 to 4,4 must add exactly 6 to the width and to the
                // height, checked to two decimals.
                Assert.Equal(thinW + 6, thickW, 2);
                Assert.Equal(thinH + 6, thickH, 2);

                float rectW = 0, rectH = 0;
                Assert.True(thin.MeasureString(g, FontFamily.GenericSansSerif, FontStyle.Regular, 14, "Text", new Rectangle(5, 5, 300, 80), format, ref rectW, ref rectH));
                // With a rectangle large enough not to clip, the rectangle overload gives the same
                // size as the point overload, to whole pixels.
                Assert.Equal(thinW, rectW, 0);
                Assert.Equal(thinH, rectH, 0);
            }
        }

        // LinkString splits links and plain runs and lays them out left to right.
        [Fact]
        public void LinkString_SplitsRunsAndLaysThemOut()
        {
            using (LinkString link = new LinkString("Go to <a href=\"http://a.example\">site</a> now"))
            using (Font font = new Font(FontFamily.GenericSansSerif, 9))
            {
                // The markup splits into three runs: plain text, the link and plain text.
                Assert.Equal(3, link.LinkStringInfos.Count);
                Assert.False(link.LinkStringInfos[0].IsLink);
                Assert.Equal("Go to ", link.LinkStringInfos[0].Text);
                Assert.True(link.LinkStringInfos[1].IsLink);
                Assert.Equal("site", link.LinkStringInfos[1].Text);
                // The link run keeps the href value as Url and only the inner text as Text.
                Assert.Equal("http://a.example", link.LinkStringInfos[1].Url);
                Assert.Equal(" now", link.LinkStringInfos[2].Text);
                // ToString joins the run texts with the markup removed.
                Assert.Equal("Go to site now", link.ToString());

                // Layout starts at the rectangle's location, and each run takes the rectangle's
                // full height of 20.
                link.CalcLinkStringRect(new Rectangle(10, 5, 300, 20), font);
                Assert.Equal(new Point(10, 5), link.LinkStringInfos[0].Rect.Location);
                for (int i = 0; i < 3; i++)
                {
                    Assert.Equal(20, link.LinkStringInfos[i].Rect.Height);
                    Assert.True(link.LinkStringInfos[i].Rect.Width > 0);
                    if (i > 0)
                    {
                        // Each run starts exactly at the previous run's right edge, with no gap.
                        Assert.Equal(link.LinkStringInfos[i - 1].Rect.Right, link.LinkStringInfos[i].Rect.X);
                    }
                }
            }

            using (LinkString upper = new LinkString("Read the <A HREF=\"http://c.test/\">manual</A>"))
            {
                // Upper-case tags are recognised too; nothing follows the closing tag, so there
                // are two runs, not three.
                Assert.Equal(2, upper.LinkStringInfos.Count);
                Assert.True(upper.LinkStringInfos[1].IsLink);
                Assert.Equal("manual", upper.LinkStringInfos[1].Text);
                Assert.Equal("http://c.test/", upper.LinkStringInfos[1].Url);
            }

            using (LinkString plain = new LinkString("No links here"))
            {
                // Text without a tag becomes one plain run.
                Assert.False(Assert.Single(plain.LinkStringInfos).IsLink);
                Assert.Equal("No links here", plain.ToString());
            }
        }

        // Alignment to TextFormatFlags and StringFormat.
        [Fact]
        public void TextFormatHelper_MapsAlignments()
        {
            // Every mapping includes end ellipsis and single line.
            TextFormatFlags always = TextFormatFlags.EndEllipsis | TextFormatFlags.SingleLine;
            Assert.Equal(always | TextFormatFlags.VerticalCenter, TextFormatHelper.GetTextFormat(StringAlignment.Near));
            Assert.Equal(always | TextFormatFlags.VerticalCenter | TextFormatFlags.HorizontalCenter, TextFormatHelper.GetTextFormat(StringAlignment.Center));
            // StringAlignment maps to horizontal placement only; every result is centred
            // vertically.
            Assert.Equal(always | TextFormatFlags.VerticalCenter | TextFormatFlags.Right, TextFormatHelper.GetTextFormat(StringAlignment.Far));

            // The second argument adds RightToLeft.
            Assert.Equal(always | TextFormatFlags.Bottom | TextFormatFlags.Right | TextFormatFlags.RightToLeft,
                TextFormatHelper.GetTextFormat(ContentAlignment.BottomRight, true));
            Assert.Equal(always | TextFormatFlags.VerticalCenter | TextFormatFlags.HorizontalCenter,
                TextFormatHelper.GetTextFormat(ContentAlignment.MiddleCenter, false));
            // TopLeft adds nothing, because TextFormatFlags.Top and Left are both zero.
            Assert.Equal(always, TextFormatHelper.GetTextFormat(ContentAlignment.TopLeft, false));

            // GetStringFormat returns a new StringFormat that the caller disposes.
            using (StringFormat format = TextFormatHelper.GetStringFormat(StringAlignment.Far))
            {
                Assert.Equal(StringAlignment.Far, format.Alignment);
                Assert.Equal(StringAlignment.Center, format.LineAlignment);
                Assert.Equal(StringTrimming.EllipsisCharacter, format.Trimming);
                Assert.True((format.FormatFlags & StringFormatFlags.LineLimit) != 0);
            }
        }

        /// <summary>
        /// Counts the pixels in area whose ARGB differs from color; comparing ToArgb ignores the
        /// Color name, which Color equality does not.
        /// </summary>
        private static int CountNot(Bitmap bmp, Color color, Rectangle area)
        {
            int count = 0;
            for (int x = area.Left; x < area.Right; x++)
            {
                for (int y = area.Top; y < area.Bottom; y++)
                {
                    if (bmp.GetPixel(x, y).ToArgb() != color.ToArgb())
                    {
                        count++;
                    }
                }
            }
            return count;
        }
    }
}
