/*
 * xUnit tests for the skinned Windows Forms controls. Each test drives a control by calling its
 * protected mouse handlers through reflection. It then paints the control, either off-screen with
 * DrawToBitmap or on a shown form with pumped messages, and checks pixel colours or what a
 * recording ColorRenderer was asked to draw. RendererScope swaps the global
 * RendererManager.Renderer for a Recorder and puts the previous one back on disposal, so it wraps
 * each control's whole lifetime. Recorder fields keep only the latest call's values, so each
 * assertion reads them right after the paint that set them.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;
using Zalteno.Controls;

namespace Zalteno.Controls.Tests
{
    public class ControlTests
    {
        // A ColorRenderer that notes what the controls ask it to paint.
        private class Recorder : ColorRenderer
        {
            /// <summary>
            /// Hook names are appended in paint order; both the panel-border and the generic border
            /// hooks write "border", so that entry shows only that some border was painted.
            /// </summary>
            public List<string> Calls = new List<string>();
            /// <summary>
            /// The control or item from the most recent recorded hook; each later paint overwrites
            /// it.
            /// </summary>
            public object Owner;
            /// <summary>
            /// Set by the ButtonEx, ListItem and SplitContainerEx hooks; only the ButtonEx hook
            /// sets SplitState.
            /// </summary>
            public ControlState State, SplitState;
            /// <summary>
            /// Rect holds the ButtonEx main part or the SplitContainerEx collapse button; SplitRect
            /// holds only the ButtonEx split part.
            /// </summary>
            public Rectangle Rect, SplitRect;
            public ArrowDirection Arrow;
            /// <summary>
            /// Counts header-row cells that the base renderer marked Handled, that is, cells it
            /// painted itself.
            /// </summary>
            public int HeaderCells;

            protected override void OnRenderButtonExBackground(ButtonExBackgroundRenderEventArgs e)
            {
                Owner = e.Button; State = e.ButtonState; SplitState = e.SplitButtonState; Rect = e.ButtonRectangle; SplitRect = e.SplitButtonRectangle;
                base.OnRenderButtonExBackground(e);
            }

            protected override void OnRenderListItem(ListItemRenderEventArgs e)
            {
                Owner = e.ListItem; State = e.ControlState;
                base.OnRenderListItem(e);
            }

            protected override void OnRenderTabControlExTabPages(TabControlExTabPagesRenderEventArgs e)
            {
                Owner = e.TabControl;
                base.OnRenderTabControlExTabPages(e);
            }

            protected override void OnRenderDataGridViewExCell(DataGridViewExCellRenderEventArgs e)
            {
                // Base runs first so that Handled shows whether the renderer took over the cell;
                // row index -1 is DataGridView's column-header row.
                base.OnRenderDataGridViewExCell(e);
                if (e.CellPaintingArgs.RowIndex == -1 && e.CellPaintingArgs.Handled)
                {
                    HeaderCells++; Owner = e.DataGridView;
                }
            }

            protected override void OnRenderSplitContainerExButton(SplitContainerExButtonRenderEventArgs e)
            {
                Owner = e.SplitContainer; Rect = e.ButtonRect; State = e.ButtonState; Arrow = e.ArrowDirection;
                base.OnRenderSplitContainerExButton(e);
            }

            protected override void OnRenderPanelBackground(PanelBackgroundRenderEventArgs e)
            {
                Calls.Add("back");
                base.OnRenderPanelBackground(e);
            }

            protected override void OnRenderPanelBorder(PanelBorderRenderEventArgs e)
            {
                Calls.Add("border"); Owner = e.Panel;
                base.OnRenderPanelBorder(e);
            }

            protected override void OnRenderBorder(BorderRenderEventArgs e)
            {
                Calls.Add("border");
                base.OnRenderBorder(e);
            }
        }

        // Sets RendererManager.Renderer for one test and puts the old one back.
        private class RendererScope : IDisposable
        {
            /// <summary>
            /// Field initialisers run before the constructor body, so the previous renderer is
            /// captured before the constructor replaces it.
            /// </summary>
            private readonly RendererBase _old = RendererManager.Renderer;
            public readonly Recorder Recorder = new Recorder();
            public RendererScope() { RendererManager.Renderer = Recorder; }
            /// <summary>
            /// Restores the renderer saved at construction, even if a test assigned another one in
            /// between.
            /// </summary>
            public void Dispose() { RendererManager.Renderer = _old; }
        }

        // Calls a control's mouse handler ("OnMouseMove", "OnMouseClick", "OnMouseLeave", ...) as the user's mouse would.
        private static void Mouse(Control control, string handler, Point p = default(Point))
        {
            // Enter and leave handlers take plain EventArgs; the rest get MouseEventArgs at p with
            // one click, no button for moves (pure hover) and the left button otherwise.
            object e = handler == "OnMouseEnter" || handler == "OnMouseLeave" ? EventArgs.Empty
                : (object)new MouseEventArgs(handler == "OnMouseMove" ? MouseButtons.None : MouseButtons.Left, 1, p.X, p.Y, 0);
            // The lookup is on Control, so only handlers declared there resolve; invoking the
            // virtual method still dispatches to the control's own override.
            typeof(Control).GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(control, new[] { e });
        }

        private static Point Centre(Rectangle r)
        {
            // Integer halves: a rectangle at (0, 0) sized 120 by 30 gives (60, 15).
            return new Point(r.X + r.Width / 2, r.Y + r.Height / 2);
        }

        internal static Bitmap Paint(Control control)
        {
            // The bitmap matches the control's full size, and the caller owns and disposes it.
            Bitmap bmp = new Bitmap(control.Width, control.Height);
            control.DrawToBitmap(bmp, new Rectangle(Point.Empty, bmp.Size));
            return bmp;
        }

        internal static Form ShowForm(params Control[] controls)
        {
            // A borderless form at the screen origin makes client coordinates equal screen
            // coordinates, with a fixed 400 by 300 client area for the controls.
            Form form = new Form { FormBorderStyle = FormBorderStyle.None, StartPosition = FormStartPosition.Manual, Location = Point.Empty, ClientSize = new Size(400, 300) };
            form.Controls.AddRange(controls);
            form.Show();
            // One DoEvents lets the show and first paint messages run before the test reads
            // anything.
            Application.DoEvents();
            return form;
        }

        // Repaints a shown control through WM_PAINT until the check holds (the window may not be mapped yet).
        private static bool Refresh(Control control, Func<bool> painted)
        {
            // Up to 50 tries with a 20 ms sleep between them, about one second plus paint time,
            // before giving up with false.
            for (int i = 0; i < 50; i++)
            {
                // Refresh invalidates and repaints at once; DoEvents then handles anything that
                // paint queued.
                control.Refresh();
                Application.DoEvents();
                if (painted()) return true;
                System.Threading.Thread.Sleep(20);
            }
            return false;
        }

        private static bool Near(Color a, Color b, int tolerance)
        {
            // Only RGB is compared and alpha is ignored; each channel may differ by up to
            // tolerance, so (100, 100, 100) is near (120, 90, 100) at 30.
            return Math.Abs(a.R - b.R) <= tolerance && Math.Abs(a.G - b.G) <= tolerance && Math.Abs(a.B - b.B) <= tolerance;
        }

        private static Bitmap Draw(int width, int height, Action<Graphics> paint)
        {
            // A new bitmap starts fully transparent, so a zero alpha after painting means nothing
            // was drawn at that pixel.
            Bitmap bmp = new Bitmap(width, height);
            using (Graphics g = Graphics.FromImage(bmp))
            {
                paint(g);
            }
            return bmp;
        }

        private static Color Pixel(int x, int y, Action<Graphics> paint)
        {
            // A 17 by 17 square serves as the part rectangle for the scroll bar renderer checks.
            using (Bitmap bmp = Draw(17, 17, paint))
            {
                return bmp.GetPixel(x, y);
            }
        }

        // The renderer paints the border (also multiline with no vertical scroll bar); the back colour follows ReadOnly/Enabled; the tip shows only while the
        // box is empty and unfocused (it is drawn on the window, so it is read from the screen).
        [Fact]
        public void WatermarkTextBox_BorderBackColoursAndTip()
        {
            using (RendererScope scope = new RendererScope())
            using (WatermarkTextBox box = new WatermarkTextBox { Bounds = new Rectangle(10, 10, 150, 24), EmptyTextTip = "type here", EmptyTextTipColor = Color.Red })
            using (Button other = new Button { Bounds = new Rectangle(10, 50, 60, 24) })
            using (Form form = ShowForm(box, other))
            {
                // The tip is painted on the window itself, so the box's client area is copied back
                // from the screen; any pixel whose red beats green by more than 80 counts as the
                // red tip text.
                Func<bool> tipShown = delegate
                {
                    Rectangle r = box.RectangleToScreen(box.ClientRectangle);
                    using (Bitmap bmp = Draw(r.Width, r.Height, g => g.CopyFromScreen(r.Location, Point.Empty, r.Size)))
                    {
                        for (int x = 0; x < bmp.Width; x++)
                            for (int y = 0; y < bmp.Height; y++)
                                if (bmp.GetPixel(x, y).R - bmp.GetPixel(x, y).G > 80) return true;
                    }
                    return false;
                };

                // Focus goes to the other button first, because the tip may show only while the
                // box is empty and unfocused.
                other.Focus();
                Assert.True(Refresh(box, tipShown), "empty and unfocused");
                // The recorder's "border" entry shows the renderer drew the border, not the native
                // text box.
                Assert.Contains("border", scope.Recorder.Calls);
                box.Focus();
                Assert.True(box.Focused);
                Assert.True(Refresh(box, () => !tipShown()), "focused");
                // Focus leaves again before text is set, so text is the only reason left for the
                // tip to stay hidden.
                other.Focus();
                box.Text = "abc";
                Assert.True(Refresh(box, () => !tipShown()), "with text");
                // Cleared so the next check sees only calls made after the switch to Multiline.
                scope.Recorder.Calls.Clear();
                box.Multiline = true;
                Assert.True(Refresh(box, () => scope.Recorder.Calls.Contains("border")), "multiline without scroll bars");

                Assert.Equal(Color.White, box.BackColor);
                // ReadOnly changes the back colour from White to the 0xf0 grey.
                box.ReadOnly = true;
                Assert.Equal(Color.FromArgb(0xf0, 0xf0, 0xf0), box.BackColor);
                // ReadOnly is still true here, so ControlLight shows that the disabled colour
                // takes precedence over the read-only one.
                box.Enabled = false;
                Assert.Equal(SystemColors.ControlLight, box.BackColor);
            }
        }

        // A ListItem is painted by the renderer with its hover look; a click selects it and it stays selected.
        [Fact]
        public void ListItem_HoverLook_ClickSelects()
        {
            using (RendererScope scope = new RendererScope())
            using (ListItem item = new ListItem { Text = "item", Size = new Size(120, 30) })
            {
                // Entering alone must give the hover look before any click.
                Mouse(item, "OnMouseEnter");
                Paint(item).Dispose();
                Assert.Same(item, scope.Recorder.Owner);
                Assert.Equal(ControlState.Hover, scope.Recorder.State);

                // The click comes first and the leave after, so the later paint expects the
                // selected look, not Hover and not Normal.
                Mouse(item, "OnMouseClick", new Point(5, 5));
                Mouse(item, "OnMouseLeave");
                Assert.True(item.Selected);
                Paint(item).Dispose();
                Assert.Equal(ControlState.Selectd, scope.Recorder.State);
            }
        }

        // LineControl draws a one-pixel line across its middle.
        [Fact]
        public void LineControl_DrawsMiddleLine()
        {
            using (LineControl line = new LineControl { Size = new Size(100, 10), BackColor = Color.White })
            using (Bitmap bmp = Paint(line))
            {
                // No RendererScope is used here; the line colour is checked as the literal (195,
                // 200, 209) at row 5, the middle of the 10-pixel height, while row 2 keeps the
                // white BackColor.
                Assert.Equal(Color.FromArgb(195, 200, 209).ToArgb(), bmp.GetPixel(10, 5).ToArgb());
                Assert.Equal(Color.White.ToArgb(), bmp.GetPixel(10, 2).ToArgb());
            }
        }

        // A plain ButtonEx paints its whole face as the button part, with the renderer's border.
        [Fact]
        public void ButtonEx_PaintsThroughRenderer()
        {
            using (RendererScope scope = new RendererScope())
            using (ButtonEx button = new ButtonEx { Text = "OK", Size = new Size(80, 30), RoundStyle = RoundStyle.None })
            using (Bitmap bmp = Paint(button))
            {
                Assert.Same(button, scope.Recorder.Owner);
                Assert.Equal(button.ClientRectangle, scope.Recorder.Rect);
                // Without SplitButton the split rectangle is empty and the main part covers the
                // whole client area.
                Assert.Equal(Rectangle.Empty, scope.Recorder.SplitRect);
                // RoundStyle.None keeps the corners square, so the top-edge pixel at x 40 is the
                // renderer's exact border colour.
                Assert.Equal(scope.Recorder.ColorTable.Border.ToArgb(), bmp.GetPixel(40, 0).ToArgb());
            }
        }

        // With SplitButton the part under the mouse gets the hover or pressed state, the other stays normal.
        [Theory]
        [InlineData(DockStyle.Right, 110, 15, 20, 15)]
        [InlineData(DockStyle.Left, 5, 15, 60, 15)]
        [InlineData(DockStyle.Bottom, 60, 25, 60, 5)]
        public void ButtonEx_SplitPartStates(DockStyle side, int splitX, int splitY, int buttonX, int buttonY)
        {
            using (RendererScope scope = new RendererScope())
            using (ButtonEx button = new ButtonEx { Size = new Size(120, 30), SplitButton = true, SplitStyle = side })
            {
                Recorder r = scope.Recorder;
                // Points are on the 120 by 30 button: for Right the split part is near x 110 and
                // the main part near x 20, for Left near x 5 and x 60, and for Bottom they differ
                // in y, 25 against 5.
                Point onSplit = new Point(splitX, splitY);
                Mouse(button, "OnMouseMove", new Point(buttonX, buttonY));
                Paint(button).Dispose();
                Assert.Equal(ControlState.Hover, r.State);
                Assert.Equal(ControlState.Normal, r.SplitState);
                // The chosen split point lies only in the split part, and the two parts must not
                // overlap.
                Assert.True(r.SplitRect.Contains(onSplit) && !r.Rect.Contains(onSplit) && !r.SplitRect.IntersectsWith(r.Rect));

                // Moving onto the split part moves the hover there and drops the main part back to
                // Normal.
                Mouse(button, "OnMouseMove", onSplit);
                Paint(button).Dispose();
                Assert.Equal(ControlState.Normal, r.State);
                Assert.Equal(ControlState.Hover, r.SplitState);

                // Pressing on the split part makes only that part Pressed.
                Mouse(button, "OnMouseDown", onSplit);
                Paint(button).Dispose();
                Assert.Equal(ControlState.Pressed, r.SplitState);

                Mouse(button, "OnMouseUp", onSplit);
                // After the button comes up and the mouse leaves, both parts return to Normal.
                Mouse(button, "OnMouseLeave");
                Paint(button).Dispose();
                Assert.Equal(ControlState.Normal, r.State);
                Assert.Equal(ControlState.Normal, r.SplitState);
            }
        }

        // The renderer paints the tabs; a click on a tab's close box removes that tab; elsewhere, or without DrawCloseButton, nothing goes.
        [Fact]
        public void TabControlEx_PaintedByRenderer_CloseBoxClickRemovesThatTab()
        {
            using (RendererScope scope = new RendererScope())
            using (TabControlEx tabs = new TabControlEx { Bounds = new Rectangle(0, 0, 300, 150) })
            using (Form form = ShowForm(tabs))
            {
                // Pages are added after the form is shown; Refresh then loops until the renderer
                // has been handed this control.
                tabs.TabPages.Add("First");
                tabs.TabPages.Add("Second");
                tabs.TabPages.Add("Third");
                Assert.True(Refresh(tabs, () => scope.Recorder.Owner == tabs));
                using (ImageList images = new ImageList())
                using (Bitmap image = Draw(16, 16, g => g.Clear(Color.Lime)))
                {
                    images.Images.Add(image);
                    tabs.ImageList = images;
                    tabs.TabPages[0].ImageIndex = 0;
                    using (Bitmap bmp = Paint(tabs))
                    {
                        Rectangle first = tabs.GetTabRect(0);
                        // Page 0 gets a lime image, and the pixel 10 to the right of its tab's
                        // left edge at mid-height must be that lime.
                        Assert.Equal(Color.Lime.ToArgb(), bmp.GetPixel(first.X + 10, first.Y + first.Height / 2).ToArgb());
                    }
                }
                // DrawCloseButton is still false, so a click where the close box would be leaves
                // all three tabs.
                Mouse(tabs, "OnMouseClick", Centre(tabs.GetCloseButtonRect(tabs.GetTabRect(1))));
                Assert.Equal(3, tabs.TabCount);

                tabs.DrawCloseButton = true;
                // Lets the DrawCloseButton change be processed before tab and close-box rectangles
                // are read.
                Application.DoEvents();
                Rectangle tab = tabs.GetTabRect(1);
                Rectangle box = tabs.GetCloseButtonRect(tab);
                // The close box lies inside its tab and reaches into the tab's right half.
                Assert.True(tab.Contains(box) && box.Right > tab.X + tab.Width / 2);
                // A click 3 pixels into the tab's left side misses the close box and removes
                // nothing.
                Mouse(tabs, "OnMouseClick", new Point(tab.X + 3, tab.Y + tab.Height / 2));
                Assert.Equal(3, tabs.TabCount);

                // A click on the close box of tab 1 removes only that tab, so First and Third
                // remain in their order.
                Mouse(tabs, "OnMouseClick", Centre(box));
                Assert.Equal(2, tabs.TabCount);
                Assert.Equal("First", tabs.TabPages[0].Text);
                Assert.Equal("Third", tabs.TabPages[1].Text);
            }
        }

        // DataGridViewEx takes its colours from the renderer (again when it changes) and the renderer paints its header cells.
        [Fact]
        public void DataGridViewEx_ColoursAndHeaderCells()
        {
            using (RendererScope scope = new RendererScope())
            using (DataGridViewEx grid = new DataGridViewEx { Bounds = new Rectangle(0, 0, 300, 150) })
            using (Form form = ShowForm(grid))
            {
                // The grid colour is taken from the renderer as soon as the grid is created under
                // the scope, before any paint.
                Assert.Equal(scope.Recorder.ColorTable.Border, grid.GridColor);
                grid.Columns.Add("a", "A");
                grid.Columns.Add("b", "B");
                grid.Rows.Add("1", "2");
                Paint(grid).Dispose();
                Assert.Same(grid, scope.Recorder.Owner);
                // At least 2, because both column headers must be painted by the renderer; the
                // top-left header cell is also in row -1 and may add one more.
                Assert.True(scope.Recorder.HeaderCells >= 2, "header cells: " + scope.Recorder.HeaderCells);

                ColorRenderer red = new ColorRenderer(Color.Red);
                // The renderer is assigned directly; the scope's Dispose still restores the
                // renderer saved before the test.
                RendererManager.Renderer = red;
                // Both colours must follow the new renderer right after the assignment, with no
                // repaint in between.
                Assert.Equal(red.ColorTable.Border, grid.GridColor);
                Assert.Equal(red.ColorTable.BackNormal, grid.AlternatingRowsDefaultCellStyle.BackColor);
            }
        }

        // A collapse button is painted centred on the splitter, with a hover state; a click on it collapses
        // the first panel (splitter kept, arrow reversed), a second click restores it.
        [Fact]
        public void SplitContainerEx_ButtonCollapsesAndRestores()
        {
            using (RendererScope scope = new RendererScope())
            using (SplitContainerEx split = new SplitContainerEx { Bounds = new Rectangle(0, 0, 300, 150), Orientation = Orientation.Horizontal })
            using (Form form = ShowForm(split))
            {
                Recorder r = scope.Recorder;
                // Horizontal orientation lays the splitter across the control, so the collapse
                // arrow starts pointing Up, toward panel 1.
                split.SplitterDistance = 60;
                // Read before collapsing so the restore can be checked against it; SplitContainer
                // rejects a SplitterDistance below Panel1MinSize.
                int minSize = split.Panel1MinSize;
                Point centre = Centre(split.SplitterRectangle);
                Paint(split).Dispose();
                Assert.Same(split, r.Owner);
                // The collapse button contains the splitter's centre and lies wholly inside the
                // splitter rectangle.
                Assert.True(r.Rect.Contains(centre) && split.SplitterRectangle.Contains(r.Rect));
                Assert.Equal(ArrowDirection.Up, r.Arrow);
                Assert.Equal(ControlState.Normal, r.State);
                Mouse(split, "OnMouseMove", centre);
                Paint(split).Dispose();
                Assert.Equal(ControlState.Hover, r.State);

                // Down and up at the same point act as a click on the collapse button.
                Mouse(split, "OnMouseDown", centre);
                Mouse(split, "OnMouseUp", centre);
                // Collapse drives the distance and panel 1's height to 0 while Panel1Collapsed
                // stays false, so the splitter stays on screen.
                Assert.Equal(0, split.SplitterDistance);
                Assert.Equal(0, split.Panel1.Height);
                Assert.False(split.Panel1Collapsed);
                Paint(split).Dispose();
                Assert.Equal(ArrowDirection.Down, r.Arrow);

                // The splitter has moved to the top edge, so its centre is recomputed before the
                // second click.
                centre = Centre(split.SplitterRectangle);
                Mouse(split, "OnMouseDown", centre);
                Mouse(split, "OnMouseUp", centre);
                // The second click brings back the earlier distance of 60 and the Panel1MinSize
                // read at the start.
                Assert.Equal(60, split.SplitterDistance);
                Assert.Equal(minSize, split.Panel1MinSize);
            }
        }

        // PanelBase paints the renderer's background, then its rounded border.
        [Fact]
        public void PanelBase_BackgroundThenRoundBorder()
        {
            using (RendererScope scope = new RendererScope())
            using (PanelBase panel = new PanelBase { Size = new Size(100, 60), Radius = 12 })
            using (Bitmap bmp = Paint(panel))
            {
                // The exact sequence: background first, border second, and no other recorded hook.
                Assert.Equal(new[] { "back", "border" }, scope.Recorder.Calls.ToArray());
                Assert.Same(panel, scope.Recorder.Owner);
                Color border = scope.Recorder.ColorTable.Border;
                // The top-middle pixel is within 30 per channel of the border colour, while the
                // (0, 0) corner lies outside the 12-pixel rounding and is not.
                Assert.True(Near(bmp.GetPixel(50, 0), border, 30), bmp.GetPixel(50, 0).ToString());
                Assert.False(Near(bmp.GetPixel(0, 0), border, 30), "corner is rounded");
            }
        }

        // SeparatorLineControl draws the renderer's separator line across its middle.
        [Fact]
        public void SeparatorLineControl_DrawsSeparator()
        {
            using (RendererScope scope = new RendererScope())
            using (SeparatorLineControl line = new SeparatorLineControl { Size = new Size(100, 10), BackColor = Color.White })
            using (Bitmap bmp = Paint(line))
            {
                // Row 5 is the middle of the 10-pixel height; a tolerance of 20 allows for
                // blending of the separator colour, while row 1 must stay the exact white back
                // colour.
                Assert.True(Near(bmp.GetPixel(50, 5), scope.Recorder.ColorTable.Separator, 20), bmp.GetPixel(50, 5).ToString());
                Assert.Equal(Color.White.ToArgb(), bmp.GetPixel(50, 1).ToArgb());
            }
        }

        // A form with a TrackBarEx shows and paints without an exception (the native track bar gives no channel rectangle here).
        [Fact]
        public void TrackBarEx_ShowsAndPaintsOnForm()
        {
            Exception error = null;
            // Exceptions thrown while painting on the UI thread go to Application.ThreadException
            // rather than to the test, so this handler records them.
            ThreadExceptionEventHandler handler = (s, e) => error = e.Exception;
            Application.ThreadException += handler;
            try
            {
                using (TrackBarEx bar = new TrackBarEx { Bounds = new Rectangle(10, 10, 200, 45), TickStyle = TickStyle.Both })
                using (Form form = ShowForm(bar))
                {
                    // Refresh's result is not asserted: it loops until an error appears, so
                    // running out of tries with no error is the passing case.
                    Refresh(bar, () => error != null);
                    Assert.Null(error);
                }
            }
            finally
            {
                // Unsubscribed in finally, so a failed assertion does not leave the handler
                // attached.
                Application.ThreadException -= handler;
            }
        }

        // TrackBarEx: the renderer draws the track, ticks and thumb for every TrackBarStyle.
        [Fact]
        public void TrackBarEx_RendererDrawsTrackTicksAndThumb()
        {
            RendererBase renderer = new ColorRenderer();
            // The track is a 4-pixel strip covering x 10 to 189 and y 20 to 23; the thumb covers x
            // 60 to 70 and y 12 to 32, and every probe below is placed against these rectangles.
            Rectangle track = new Rectangle(10, 20, 180, 4);
            Rectangle thumb = new Rectangle(60, 12, 11, 21);
            foreach (TrackBarStyle style in Enum.GetValues(typeof(TrackBarStyle)))
            {
                // A fresh TrackBarEx per style gives the renderer its style and tick settings;
                // each part is drawn alone on its own transparent bitmap.
                using (TrackBarEx bar = new TrackBarEx { TrackBarStyle = style, TickStyle = TickStyle.Both })
                using (Bitmap t = Draw(200, 50, g => renderer.DrawTrackBarExTrack(new TrackBarExTrackRenderEventArgs(bar, g, track, thumb))))
                using (Bitmap k = Draw(200, 50, g => renderer.DrawTrackBarExTick(new TrackBarExTickRenderEventArgs(bar, g, track, new List<float> { 20f, 100f }))))
                using (Bitmap h = Draw(200, 50, g => renderer.DrawTrackBarExThumb(new TrackBarExThumbRenderEventArgs(bar, g, track, thumb, ControlState.Hover))))
                {
                    // (100, 21) is on the track and must be drawn, while (100, 45) lies far below
                    // it and must stay transparent.
                    Assert.True(t.GetPixel(100, 21).A != 0 && t.GetPixel(100, 45).A == 0, style + " track");
                    // The tick list holds 20 and 100; with TickStyle.Both, column 100 must be
                    // marked both above the track (y 6) and below it (y 38), and column 60 not at
                    // all.
                    Assert.True(k.GetPixel(100, 6).A != 0 && k.GetPixel(100, 38).A != 0 && k.GetPixel(60, 6).A == 0, style + " ticks");
                    // (65, 22) is inside the thumb, while (120, 22) is past it and stays empty
                    // because this bitmap holds only the thumb.
                    Assert.True(h.GetPixel(65, 22).A != 0 && h.GetPixel(120, 22).A == 0, style + " thumb");
                    if (style == TrackBarStyle.Media)
                    {
                        // The thumb's centre is about x 65, so x 40 lies before it and x 68 after
                        // it, and the two track colours must differ.
                        Assert.True(t.GetPixel(40, 22) != t.GetPixel(68, 22), "media fill ends at the thumb's centre");
                    }
                }
            }
        }

        // Scroll bar skin: the renderer draws the arrow, thumb, track and sizer; pressed, hover (the Highlight that InnerScrollBarManager passes) and disabled look different.
        [Fact]
        public void ScrollBar_RendererDrawsEachPart()
        {
            RendererBase r = new ColorRenderer();
            Rectangle rect = new Rectangle(0, 0, 17, 17);
            // Each lambda paints one part on a fresh 17 by 17 bitmap and returns a single pixel,
            // so different states can be compared by colour.
            Func<ControlState, bool, Color> arrow = (state, enabled) =>
                Pixel(8, 3, g => r.DarwScrollBarArrow(new ScrollBarRenderArrowEventArgs(g, rect, state, ArrowDirection.Up, Orientation.Vertical, enabled)));
            Func<ControlState, bool, Color> thumb = (state, enabled) =>
                Pixel(8, 8, g => r.DarwScrollBarThumb(new ScrollBarRenderThumbEventArgs(g, rect, state, Orientation.Horizontal, enabled)));
            // A non-zero alpha shows the part was drawn at all, before any colours are compared.
            Assert.NotEqual(0, arrow(ControlState.Normal, true).A);
            Assert.NotEqual(arrow(ControlState.Normal, true), arrow(ControlState.Pressed, true));
            Assert.NotEqual(arrow(ControlState.Normal, true), arrow(ControlState.Highlight, true));
            Assert.NotEqual(arrow(ControlState.Normal, true), arrow(ControlState.Normal, false));
            Assert.NotEqual(0, thumb(ControlState.Normal, true).A);
            Assert.NotEqual(thumb(ControlState.Normal, true), thumb(ControlState.Pressed, true));
            Assert.NotEqual(thumb(ControlState.Normal, true), thumb(ControlState.Highlight, true));
            // A disabled thumb is not drawn: its sample stays fully transparent.
            Assert.Equal(0, thumb(ControlState.Normal, false).A);
            // Track and sizer only need to be drawn at the centre pixel; no state is compared for
            // them.
            Assert.NotEqual(0, Pixel(8, 8, g => r.DarwScrollBarTrack(new ScrollBarRenderTrackEventArgs(g, rect, Orientation.Vertical, true))).A);
            Assert.NotEqual(0, Pixel(8, 8, g => r.DarwScrollBarSizer(new ScrollBarRenderSizerEventArgs(g, rect, true))).A);
        }
    }
}
