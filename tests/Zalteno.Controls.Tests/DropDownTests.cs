/*
 * Tests for the drop-down controls: combos, the font-size picker and the popup forms. They show
 * the controls on a form, call protected handlers through reflection, and find the open popup
 * among Application.OpenForms by its PopupControl. Raw WM_KEYDOWN and WM_LBUTTONDOWN messages are
 * fed to the key-preview and message-filter code. Opening, selecting and closing are checked right
 * after each call, while repaints after a renderer change need the message loop, which Pump runs
 * for up to half a second.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;
using Zalteno.Controls;

namespace Zalteno.Controls.Tests
{
    public class DropDownTests
    {
        /// <summary>
        /// Raw Win32 message codes, packed into Message values for the key-preview and
        /// message-filter paths.
        /// </summary>
        const int WM_KEYDOWN = 0x0100;
        const int WM_LBUTTONDOWN = 0x0201;

        // Calls a control's protected handler, as the message loop does for a real click or key.
        static object Call(object target, string name, params object[] args)
        {
            MethodInfo method = null;
            // Walks from the runtime type up through its bases and takes the first method declared
            // at a level with the right name and argument count, so an override is found before
            // its base version; a name found nowhere runs past Object, where t becomes null and
            // the loop throws.
            for (Type t = target.GetType(); method == null; t = t.BaseType)
            {
                method = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == name && m.GetParameters().Length == args.Length);
            }
            return method.Invoke(target, args);
        }

        static MouseEventArgs Mouse(int x, int y)
        {
            return new MouseEventArgs(MouseButtons.Left, 1, x, y, 0);
        }

        static void ClickButton(Control combo)
        {
            // A point 5 pixels from the right edge at mid-height, where the drop-down button sits.
            MouseEventArgs e = Mouse(combo.Width - 5, combo.Height / 2);
            Call(combo, "OnMouseDown", e);
            Call(combo, "OnMouseUp", e);
        }

        static void Key(Control combo, Keys key)
        {
            // wParam carries the virtual-key code and lParam stays zero; the message goes to
            // ProcessKeyPreview as the form's key routing would send it.
            Message m = Message.Create(combo.Handle, WM_KEYDOWN, (IntPtr)(int)key, IntPtr.Zero);
            Call(combo, "ProcessKeyPreview", m);
        }

        static PopupFormBase Dropdown(Control combo)
        {
            // First throws if no popup has been created for this control yet.
            return Application.OpenForms.OfType<PopupFormBase>().First(f => f.PopupControl == combo);
        }

        // Runs the message loop until the condition holds, for at most half a second.
        static bool Pump(Func<bool> condition)
        {
            // Sleeps 10 ms between passes; the final check after the deadline makes the result
            // reflect the last state.
            DateTime end = DateTime.Now.AddMilliseconds(500);
            while (!condition() && DateTime.Now < end)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(10);
            }
            return condition();
        }

        static void Fill(ListBoxExItemCollection items, int count)
        {
            for (int i = 0; i < count; i++)
            {
                // Each item gets the text "Item i", a description in Tag and a 16 by 16 image; the
                // size checks below count 16 pixels per row plus 4.
                items.Add(new ListBoxExItem { Text = "Item " + i, Tag = "Description " + i, Image = new Bitmap(16, 16) });
            }
        }

        // The button opens the list just under the combo, as wide as it; a click on an item fills the editor,
        // raises SelectedIndexChanged once and closes the list; the next click on the button opens it again.
        [Fact]
        public void UrlComboBox_ItemClick_FillsEditorRaisesOnceAndCloses()
        {
            UrlComboBox combo = new UrlComboBox { Location = new Point(10, 10), Width = 300 };
            Fill(combo.Items, 3);
            int changed = 0;
            combo.SelectedIndexChanged += delegate { changed++; };
            using (ControlTests.ShowForm(combo))
            {
                ClickButton(combo);
                PopupFormBase drop = Dropdown(combo);
                Assert.True(drop.Visible);
                // The list sits right under the combo in screen coordinates, 300 wide and 3 × 16 +
                // 4 = 52 pixels high.
                Assert.Equal(new Rectangle(combo.PointToScreen(new Point(0, combo.Height)), new Size(300, 3 * 16 + 4)), drop.Bounds);
                // Controls[0] is the combo's editor, and opening the list must not take focus from
                // it.
                Assert.True(combo.Controls[0].Focused, "the editor keeps the focus");

                ListBox list = (ListBox)drop.Controls[0];
                // A move then a release over row 1 acts as a hovered click on that item.
                MouseEventArgs onItem = Mouse(5, list.GetItemRectangle(1).Top + 2);
                Call(list, "OnMouseMove", onItem);
                Call(list, "OnMouseUp", onItem);

                Assert.False(drop.Visible);
                Assert.Equal(1, combo.SelectedIndex);
                Assert.Equal("Item 1", combo.Controls[0].Text);
                // Exactly one change event, although both a move and a release reached the list.
                Assert.Equal(1, changed);

                ClickButton(combo);
                // The same popup object becomes visible again, so closing only hid it.
                Assert.True(drop.Visible);
            }
        }

        // The list shows at most MaxDropDownItem rows; Escape closes it; Down moves the selection; the wheel moves it while closed.
        [Fact]
        public void CustomComboBox_EscapeCloses_KeysAndWheelMoveSelection()
        {
            CustomComboBox combo = new CustomComboBox { Location = new Point(10, 10), Width = 180 };
            Fill(combo.Items, 12);
            using (ControlTests.ShowForm(combo))
            {
                ClickButton(combo);
                PopupFormBase drop = Dropdown(combo);
                // With 12 items only 8 rows are shown: 8 × 16 + 4 = 132 pixels high, as wide as
                // the combo's 180.
                Assert.Equal(new Size(180, 8 * 16 + 4), drop.Size);
                // From no selection (-1), Down selects item 0 and copies its text into the editor.
                Key(combo, Keys.Down);
                Assert.Equal(0, combo.SelectedIndex);
                Assert.Equal("Item 0", combo.Controls[0].Text);
                Key(combo, Keys.Escape);
                Assert.False(drop.Visible);

                // A wheel delta of -120 is one notch down and moves the selection from 0 to 1
                // while the list is closed.
                Call(combo, "OnMouseWheel", new MouseEventArgs(MouseButtons.None, 0, 5, 5, -120));
                Assert.Equal(1, combo.SelectedIndex);
            }
        }

        class RecordingRenderer : ColorRenderer
        {
            /// <summary>
            /// Counts dropdown-button paints per combo type, so a repaint of each combo after a
            /// renderer change can be seen.
            /// </summary>
            public int UrlButtons, CustomButtons;

            protected override void OnRenderUrlComboBoxDropdownButton(UrlComboBoxDropdownButtonRenderEventArgs e)
            {
                UrlButtons++;
                base.OnRenderUrlComboBoxDropdownButton(e);
            }

            protected override void OnRenderCustomComboBoxDropdownButton(CustomComboBoxDropdownButtonRenderEventArgs e)
            {
                CustomButtons++;
                base.OnRenderCustomComboBoxDropdownButton(e);
            }
        }

        // A click opens the sizes; a click on one sets Text, raises FontSizeSelected and hides
        // the list; a mouse button going down outside hides it; the popup also shows at a screen point with no owner form.
        [Fact]
        public void FontSizePicker_SelectsSize_AndHidesOnClickOutside()
        {
            FontSizeSelectControl picker = new FontSizeSelectControl { Location = new Point(10, 10) };
            foreach (string size in new[] { "8", "9", "10", "12" })
            {
                picker.Items.Add(new ListBoxExItem { Text = size });
            }
            string selected = null;
            picker.FontSizeSelected += (s, e) => selected = e.SelectedInfo;
            using (ControlTests.ShowForm(picker))
            {
                // A mouse-down on the picker opens its list; no mouse-up is needed.
                Call(picker, "OnMouseDown", Mouse(5, 5));
                Assert.True(picker.IsDropDown);
                // Row 2 holds "10" in the list 8, 9, 10, 12.
                Call(picker.ListBox, "OnMouseClick", Mouse(5, picker.ListBox.GetItemRectangle(2).Top + 2));
                Assert.Equal("10", selected);
                Assert.Equal("10", picker.Text);
                Assert.False(picker.IsDropDown);

                Call(picker, "OnMouseDown", Mouse(5, 5));
                Assert.True(picker.IsDropDown);
                // The filtered message carries no window handle, so only the cursor position,
                // moved well outside the picker and its list, can mark this click as outside.
                Cursor.Position = new Point(700, 600);
                Message down = Message.Create(IntPtr.Zero, WM_LBUTTONDOWN, IntPtr.Zero, IntPtr.Zero);
                ((IMessageFilter)picker.ListBox.FindForm()).PreFilterMessage(ref down);
                Assert.False(picker.IsDropDown);
            }
            using (FontSizePopup popup = new FontSizePopup())
            {
                // Shown at a screen point with an empty rectangle and no owner form, then hidden
                // before disposal.
                popup.Show(new Point(20, 20), Rectangle.Empty);
                Assert.True(popup.Visible);
                popup.Hide();
            }
        }

        /// <summary>
        /// A minimal IPopupControl: a button that owns a PopupFormEx with a TextBox inside and
        /// reports opening and closing to a HookPopupController.
        /// </summary>
        class PopupOwner : Button, IPopupControl
        {
            public readonly PopupFormEx Popup;
            readonly HookPopupController _service = new HookPopupController();

            public PopupOwner()
            {
                Popup = new PopupFormEx(this);
                Popup.Controls.Add(new TextBox());
            }

            public IPopupServiceControl PopupService
            {
                get { return _service; }
            }

            public void ClosePopup()
            {
                // The form is hidden before the controller hears that the popup closed.
                Popup.HidePopupForm();
                _service.PopupClosed(this);
            }

            public void Open()
            {
                // The controller is told before the form shows, the reverse order of ClosePopup.
                _service.PopupShowing(this);
                Popup.ShowPopupForm();
            }
        }

        // A PopupFormEx closes on Escape through ProcessKeyDown; HookPopup closes it when a
        // mouse button goes down outside the control and its popup, not inside them.
        [Fact]
        public void PopupFormEx_EscapeCloses_HookPopupClosesOnClickOutside()
        {
            PopupOwner owner = new PopupOwner();
            Button elsewhere = new Button { Location = new Point(200, 10) };
            using (ControlTests.ShowForm(owner, elsewhere))
            using (owner.Popup)
            {
                owner.Open();
                Assert.True(owner.Popup.Visible);
                KeyEventArgs escape = new KeyEventArgs(Keys.Escape);
                // ProcessKeyDown is called directly; Escape must come back Handled and leave the
                // popup hidden.
                owner.Popup.ProcessKeyDown(escape);
                Assert.True(escape.Handled);
                Assert.False(owner.Popup.Visible);

                owner.Open();
                using (HookPopup hook = new HookPopup(owner))
                {
                    // Clicks on the owner or on the TextBox inside the popup make PreFilterMessage
                    // return false, so the message still reaches its window, and the popup stays
                    // open.
                    foreach (Control inside in new Control[] { owner, owner.Popup.Controls[0] })
                    {
                        Message m = Message.Create(inside.Handle, WM_LBUTTONDOWN, IntPtr.Zero, IntPtr.Zero);
                        Assert.False(((IMessageFilter)hook).PreFilterMessage(ref m));
                        Assert.True(owner.Popup.Visible);
                    }
                    // A click on the other button hides the popup; the filter's return value is
                    // not checked here.
                    Message outside = Message.Create(elsewhere.Handle, WM_LBUTTONDOWN, IntPtr.Zero, IntPtr.Zero);
                    ((IMessageFilter)hook).PreFilterMessage(ref outside);
                    Assert.False(owner.Popup.Visible);
                }
            }
        }

        // A new renderer repaints both combos (their RendererChanged handlers are subscribed).
        [Fact]
        public void Combos_RepaintWithNewRenderer()
        {
            // The renderer is global, so the previous one is saved and restored in finally.
            RendererBase old = RendererManager.Renderer;
            RecordingRenderer renderer = new RecordingRenderer();
            try
            {
                using (ControlTests.ShowForm(new UrlComboBox(), new CustomComboBox { Top = 50 }))
                {
                    // Pump(() => false) simply runs the loop for the full 500 ms so the first
                    // paints finish before the switch.
                    Pump(() => false);
                    RendererManager.Renderer = renderer;
                    // The counters start at zero in the new renderer, so they rise only from
                    // paints made after the switch.
                    Assert.True(Pump(() => renderer.UrlButtons > 0 && renderer.CustomButtons > 0));
                }
            }
            finally
            {
                RendererManager.Renderer = old;
            }
        }

        // In both combos, typing an item's text (any case, or exactly) selects it, other text clears it; PageUp/PageDown
        // move by MaxDropDownItem - 1 and, like Up/Down, stop at the ends; SelectedIndex out of range throws.
        [Fact]
        public void Selection_ByTypedTextAndKeys_OutOfRangeThrows()
        {
            UrlComboBox url = new UrlComboBox();
            CustomComboBox custom = new CustomComboBox();
            Fill(url.Items, 12);
            Fill(custom.Items, 12);
            // With 12 items the valid indices end at 11, so 12 throws, and -2 throws too; -1 means
            // no selection.
            Assert.Throws<ArgumentOutOfRangeException>(() => url.SelectedIndex = 12);
            Assert.Throws<ArgumentOutOfRangeException>(() => custom.SelectedIndex = -2);
            foreach (Control combo in new Control[] { url, custom })
            {
                Func<int> index = () => combo is UrlComboBox ? url.SelectedIndex : custom.SelectedIndex;
                Assert.Equal(-1, index());
                int changed = 0;
                // The event is found by name on each combo's own type and subscribed through
                // reflection.
                combo.GetType().GetEvent("SelectedIndexChanged").AddEventHandler(combo, (EventHandler)delegate { changed++; });
                // Matching ignores case, so "ITEM 2" selects 2; an extra character clears to -1,
                // and the four edits raise four change events for 2, -1, 3 and -1.
                combo.Controls[0].Text = "ITEM 2";
                Assert.Equal(2, index());
                combo.Controls[0].Text = "Item 2x";
                Assert.Equal(-1, index());
                combo.Controls[0].Text = "Item 3";
                Assert.Equal(3, index());
                combo.Controls[0].Text = "Item 3y";
                Assert.Equal(-1, index());
                Assert.Equal(4, changed);

                Keys[] keys = { Keys.PageDown, Keys.PageDown, Keys.Down, Keys.PageUp, Keys.PageUp, Keys.Up };
                // Steps are 7: from no selection the first PageDown lands on 7, the next would
                // reach 14 and stops at 11, Down stays at 11, PageUp gives 4, the next stops at 0,
                // and Up stays at 0.
                int[] expected = { 7, 11, 11, 4, 0, 0 };
                for (int i = 0; i < keys.Length; i++)
                {
                    Key(combo, keys[i]);
                    Assert.Equal(expected[i], index());
                }
                // Disposed inside the loop, since these combos are never placed on a form.
                combo.Dispose();
            }
        }

        // The renderer paints the items: rows alternate RowBackColor1 / RowBackColor2, the selected row is highlighted.
        [Fact]
        public void ListBoxEx_RowsAlternateColours_SelectedRowHighlighted()
        {
            ListBoxEx list = new ListBoxEx { Size = new Size(150, 100), RowBackColor1 = Color.Yellow, RowBackColor2 = Color.Cyan };
            Fill(list.Items, 4);
            using (ControlTests.ShowForm(list))
            using (Bitmap bmp = new Bitmap(list.Width, list.Height))
            {
                // Row 3 is selected, so its highlight replaces its alternating colour, which would
                // be Cyan as an odd row.
                list.SelectedIndex = 3;
                list.DrawToBitmap(bmp, new Rectangle(Point.Empty, bmp.Size));
                Color[] rows = Enumerable.Range(0, 4)
                    .Select(i => bmp.GetPixel(140, list.GetItemRectangle(i).Top + 8)).ToArray();
                Assert.Equal(Color.Yellow.ToArgb(), rows[0].ToArgb());
                Assert.Equal(Color.Cyan.ToArgb(), rows[1].ToArgb());
                Assert.Equal(Color.Yellow.ToArgb(), rows[2].ToArgb());
                // The selected row matches neither alternating colour.
                Assert.NotEqual(Color.Cyan.ToArgb(), rows[3].ToArgb());
                Assert.NotEqual(Color.Yellow.ToArgb(), rows[3].ToArgb());
            }
        }
    }
}
