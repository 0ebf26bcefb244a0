/*
 * Drives SkinForm's self-drawn caption through a subclass that exposes the windowless icon, title
 * and caption buttons and feeds mouse events straight to the form. Hit testing goes through the
 * real WndProc, called by reflection with a WM_NCHITTEST message carrying screen coordinates, and
 * the returned code is read back from the message. Painting is judged by counting pixel
 * differences between bitmaps from ControlTests.Paint. The tests cover the caption look and hover
 * state, the help and close buttons, the fixed-size dialog variant, hit codes on every edge, and
 * the right-to-left button layout.
 */
using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using Xunit;
using Zalteno.Controls;

namespace Zalteno.Controls.Tests
{
    public class SkinFormTests
    {
        /// <summary>
        /// The Win32 message id for non-client hit testing.
        /// </summary>
        private const int WM_NCHITTEST = 0x84;

        // A SkinForm as a program would subclass it, with its caption controls and mouse input reachable.
        private class TestSkinForm : SkinForm
        {
            /// <summary>
            /// Form already has an Icon property, so this accessor uses another name.
            /// </summary>
            public FormWndlessControl Icon_ { get { return _wndlessIcon; } }
            public FormWndlessLabel Title { get { return _wndlessTitle; } }
            public FormWndlessBoxButton CloseBox { get { return _wndlessCloseBox; } }
            public FormWndlessBoxButton MaxBox { get { return _wndlessMaximizeBox; } }
            public FormWndlessBoxButton MinBox { get { return _wndlessMinimizeBox; } }
            public FormWndlessHelpButton HelpBox { get { return _wndlessHelpBox; } }

            /// <summary>
            /// Calls the handler directly, with no real mouse and no button pressed.
            /// </summary>
            public void MoveTo(Point p)
            {
                OnMouseMove(new MouseEventArgs(MouseButtons.None, 0, p.X, p.Y, 0));
            }

            public void ClickAt(Point p)
            {
                // Moving first puts the target into its hover state before the press, as a real
                // click would.
                MoveTo(p);
                OnMouseDown(new MouseEventArgs(MouseButtons.Left, 1, p.X, p.Y, 0));
                OnMouseUp(new MouseEventArgs(MouseButtons.Left, 1, p.X, p.Y, 0));
            }
        }

        // Sends WM_NCHITTEST with the screen point in LParam through the form's WndProc, as Windows does.
        private static int HitTest(Form form, Point screen)
        {
            // Screen Y goes in the high 16 bits and X in the low 16; masking X with 0xFFFF stops a
            // negative X, such as -5 (0xFFFB), from filling the high bits with sign bits.
            object[] args = { Message.Create(form.Handle, WM_NCHITTEST, IntPtr.Zero, (IntPtr)((screen.Y << 16) | (screen.X & 0xFFFF))) };
            // WndProc is protected, so it is found by reflection on Form; a Message passed by ref
            // is copied back into args[0], which is why the result is read from the array.
            typeof(Form).GetMethod("WndProc", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, args);
            return ((Message)args[0]).Result.ToInt32();
        }

        private static Point Center(FormWndlessControl c)
        {
            // Integer division, so for odd sizes the point is rounded toward the top-left.
            return new Point(c.Left + c.Width / 2, c.Top + c.Height / 2);
        }

        private static int DifferentPixels(Bitmap a, Bitmap b, Rectangle r)
        {
            int n = 0;
            for (int x = r.Left; x < r.Right; x++)
                for (int y = r.Top; y < r.Bottom; y++)
                    if (a.GetPixel(x, y) != b.GetPixel(x, y)) n++;
            return n;
        }

        private static TestSkinForm NewForm()
        {
            // An icon and HelpButton are set so that all caption controls can appear; every test
            // starts from a 400x300 form.
            return new TestSkinForm { Text = "Skin form", Icon = SystemIcons.Application, HelpButton = true, Size = new Size(400, 300) };
        }

        // The caption shows icon, title and the four boxes; hovering a box changes its look; help raises
        // HelpButtonClicked; close closes the form.
        [Fact]
        public void SkinForm_PaintsCaptionControls_HoverLook_AndHelpBox()
        {
            using (TestSkinForm form = NewForm())
            using (Form plain = new TestSkinForm { Size = new Size(400, 300), ShowIcon = false })
            {
                bool help = false;
                form.HelpButtonClicked += (s, e) => help = true;

                Assert.True(form.Icon_.Visible && form.CloseBox.Visible && form.MaxBox.Visible && form.MinBox.Visible && form.HelpBox.Visible);
                Assert.Equal("Skin form", form.Title.Text);

                using (Bitmap normal = ControlTests.Paint(form))
                using (Bitmap empty = ControlTests.Paint(plain))
                {
                    // Icon and title are painted where the controls lie.
                    Assert.True(DifferentPixels(normal, empty, form.Icon_.Rectangle) > 20);
                    // Only the first 60 pixels of the title are compared, where the short text is
                    // drawn.
                    Assert.True(DifferentPixels(normal, empty, new Rectangle(form.Title.Location, new Size(60, form.Title.Height))) > 20);

                    form.MoveTo(Center(form.CloseBox));
                    Assert.Equal(ControlState.Hover, form.CloseBox.ControlState);
                    using (Bitmap hover = ControlTests.Paint(form))
                    {
                        // Hovering changes more than 100 pixels of the close box but none of the
                        // maximize box, so only one box shows the hover look.
                        Assert.True(DifferentPixels(normal, hover, form.CloseBox.Rectangle) > 100);
                        Assert.Equal(0, DifferentPixels(normal, hover, form.MaxBox.Rectangle));
                    }
                }

                form.ClickAt(Center(form.HelpBox));
                Assert.True(help);
                // The click moved the mouse onto help, so the close box loses its hover state.
                Assert.Equal(ControlState.Normal, form.CloseBox.ControlState);

                bool closed = false;
                form.FormClosed += (s, e) => closed = true;
                // The form is shown first so that the close click goes through a real close, which
                // fires FormClosed and disposes the form.
                form.Show();
                form.ClickAt(Center(form.CloseBox));
                Assert.True(closed && form.IsDisposed);
            }
        }

        // 26-pixel caption, not resizable, the dialog back colour in both renderers.
        [Fact]
        public void DialogSkinForm_DialogCaptionAndLook_NotResizable()
        {
            RendererBase old = RendererManager.Renderer;
            try
            {
                // ColorStyle2Renderer is stored as a ColorRenderer, so both renderers run through
                // the same checks.
                foreach (ColorRenderer renderer in new ColorRenderer[] { new ColorRenderer(), new ColorStyle2Renderer() })
                {
                    RendererManager.Renderer = renderer;
                    using (DialogSkinForm dialog = new DialogSkinForm { Size = new Size(400, 300), Text = "Dialog" })
                    using (TestSkinForm form = new TestSkinForm { Size = new Size(400, 300) })
                    {
                        Assert.Equal(26, dialog.CaptionHeight);
                        // The client area starts directly below the 26-pixel caption.
                        Assert.Equal(26, dialog.DisplayRectangle.Top);
                        using (Bitmap d = ControlTests.Paint(dialog))
                        using (Bitmap f = ControlTests.Paint(form))
                        {
                            // The dialog body uses BackNormal, while a plain skin form uses Back.
                            Assert.Equal(renderer.ColorTable.BackNormal.ToArgb(), d.GetPixel(200, 150).ToArgb());
                            Assert.Equal(renderer.ColorTable.Back.ToArgb(), f.GetPixel(200, 150).ToArgb());
                            // y=10 lies in the caption, which must not use the body colour.
                            Assert.NotEqual(renderer.ColorTable.BackNormal.ToArgb(), d.GetPixel(200, 10).ToArgb());
                        }

                        dialog.StartPosition = FormStartPosition.Manual;
                        dialog.Location = new Point(20, 20);
                        // The dialog is shown at a fixed spot so that its handle exists and
                        // PointToScreen returns real screen coordinates.
                        dialog.Show();
                        Point o = dialog.PointToScreen(Point.Empty);
                        Assert.Equal(1, HitTest(dialog, new Point(o.X + 1, o.Y + 150)));         // left edge: client, no HTLEFT
                        Assert.Equal(1, HitTest(dialog, new Point(o.X + 399, o.Y + 299)));       // corner: no HTBOTTOMRIGHT
                        Assert.Equal(2, HitTest(dialog, new Point(o.X + 200, o.Y + 1)));         // top edge is the caption
                    }
                }
            }
            finally
            {
                RendererManager.Renderer = old;
            }
        }

        // WM_NCHITTEST with screen coordinates in LParam; the form lies partly at negative screen coordinates.
        [Fact]
        public void HitTest_EdgesCornersCaptionBoxesClient()
        {
            using (TestSkinForm form = NewForm())
            {
                form.StartPosition = FormStartPosition.Manual;
                // A location partly off screen makes the packed LParam carry negative X and Y.
                form.Location = new Point(-150, -100);
                form.Show();
                Point o = form.PointToScreen(Point.Empty);
                Assert.True(o.X < 0 && o.Y < 0);
                // Converts a point given relative to the client origin into screen coordinates
                // before packing it.
                Func<int, int, int> hit = (x, y) => HitTest(form, new Point(o.X + x, o.Y + y));

                // The corner and edge probes lie one or two pixels inside the 400x300 form.
                Assert.Equal(13, hit(1, 1));        // HTTOPLEFT
                Assert.Equal(14, hit(398, 1));      // HTTOPRIGHT
                Assert.Equal(16, hit(1, 298));      // HTBOTTOMLEFT
                Assert.Equal(17, hit(398, 298));    // HTBOTTOMRIGHT
                Assert.Equal(12, hit(200, 1));      // HTTOP
                Assert.Equal(15, hit(200, 298));    // HTBOTTOM
                Assert.Equal(10, hit(1, 150));      // HTLEFT
                Assert.Equal(11, hit(398, 150));    // HTRIGHT
                Assert.Equal(2, hit(200, 12));      // title: HTCAPTION
                Assert.Equal(3, hit(10, 12));       // icon: HTSYSMENU
                Point close = Center(form.CloseBox);
                Assert.Equal(1, hit(close.X, close.Y)); // boxes take client mouse input
                Assert.Equal(1, hit(200, 150));     // HTCLIENT

                form.ShowIcon = false;
                Assert.False(form.Icon_.Visible);
                // With the icon hidden, the title moves left and takes over the icon's old spot.
                Assert.Equal(2, hit(10, 12));       // the icon is gone, the title moved left
            }
        }

        // The visible boxes sit side by side, ending at the close box; the leftmost is First, the close box Last (Only when alone).
        [Theory]
        [InlineData(true, true, true)]
        [InlineData(true, false, false)]
        [InlineData(false, true, false)]
        [InlineData(false, false, true)]
        [InlineData(false, false, false)]
        public void BoxLayout_FollowsMaximizeMinimizeHelp(bool max, bool min, bool help)
        {
            using (TestSkinForm form = NewForm())
            {
                form.MaximizeBox = max;
                form.MinimizeBox = min;
                form.HelpButton = help;

                Assert.Equal(max, form.MaxBox.Visible);
                Assert.Equal(min, form.MinBox.Visible);
                Assert.Equal(help, form.HelpBox.Visible);
                // The close box ends 8 pixels inside the border; with BorderWidth 4, for example,
                // its right edge is at 400 - 4 - 8 = 388.
                Assert.Equal(form.Width - form.BorderWidth - 8, form.CloseBox.Right);

                // right to left: close, maximize, minimize, help
                FormWndlessControl right = form.CloseBox;
                FormWndlessControl[] boxes = { form.MaxBox, form.MinBox, form.HelpBox };
                foreach (FormWndlessControl box in boxes)
                {
                    if (box.Visible)
                    {
                        Assert.Equal(right.Left, box.Right);
                        right = box;
                    }
                }
                // The title ends at the left edge of the leftmost visible box, or at the close box
                // when it is alone.
                Assert.Equal(right.Left, form.Title.Right);

                bool alone = !max && !min && !help;
                // The close box is Last when other boxes are visible and Only when it is the
                // single box.
                Assert.Equal(alone ? BoxOrder.Only : BoxOrder.Last, form.CloseBox.BoxOrder);
                if (max) Assert.Equal(right == form.MaxBox ? BoxOrder.First : BoxOrder.Middle, form.MaxBox.BoxOrder);
                if (min) Assert.Equal(right == form.MinBox ? BoxOrder.First : BoxOrder.Middle, form.MinBox.BoxOrder);
                // Help is placed last in the walk, so when visible it is always leftmost and
                // therefore First.
                if (help) Assert.Equal(BoxOrder.First, form.HelpBox.BoxOrder);
            }
        }
    }
}
