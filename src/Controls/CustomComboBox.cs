/*
 * Builds a combo box whose drop-down is a separate form holding an owner list box, with a text
 * editor and an item image provided by the base class. A selection reaches the same state through
 * several routes: the SelectedIndex setter, a case-insensitive match of typed text, the mouse
 * wheel, key previews, or a mouse-up on the list. Each route keeps _selectedIndex, the list box's
 * highlighted index and the editor text in step. A flag set while the control writes the editor
 * text stops that write from being matched back against the items. The drop-down form's size comes
 * from the item count, the item height and MaxDropDownItem.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using Zalteno.Controls.Win32;

namespace Zalteno.Controls
{
    /// <summary>
    /// 带图片特性的ComboBox类。 
    /// </summary>
    public class CustomComboBox : ComboBoxBase
    {
        public CustomComboBox()
        {
            RendererManager.RendererChanged += new EventHandler(RendererChanged);
        }

        #region events define

        /// <summary>
        /// Key for the handler in the control's Events list, so handlers are stored only when
        /// something subscribes.
        /// </summary>
        private static readonly object EventSelectedIndexChanged = new object();

        public event EventHandler SelectedIndexChanged
        {
            add { Events.AddHandler(EventSelectedIndexChanged, value); }
            remove { Events.RemoveHandler(EventSelectedIndexChanged, value); }
        }

        protected void OnSelectedIndexChanged(EventArgs e)
        {
            EventHandler handler = Events[EventSelectedIndexChanged] as EventHandler;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        #endregion

        #region components
        private DropdownForm _dropdownForm;
        private ListBoxEx _listBox;
        #endregion

        #region properties define

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
        MergableProperty(false),
        Localizable(true)]
        public ListBoxExItemCollection Items
        {
            get { return _listBox.Items; }
        }

        /// <summary>
        /// Limits how many rows the drop-down shows before it needs to scroll, and sets the step
        /// size for PageUp and PageDown.
        /// </summary>
        private int _maxDropDownItem = 8;
        [DefaultValue(8)]
        public int MaxDropDownItem
        {
            get { return _maxDropDownItem; }
            set
            {
                if (_maxDropDownItem != value)
                {
                    _maxDropDownItem = value;
                }
            }
        }

        [DefaultValue(16)]
        public int ItemHeight
        {
            get { return _listBox.ItemHeight; }
            set
            {
                if (_listBox.ItemHeight != value)
                {
                    _listBox.ItemHeight = value;
                }
            }
        }

        [DefaultValue(false)]
        public bool Sorted
        {
            get { return _listBox.Sorted; }
            set { _listBox.Sorted = value; }
        }

        private int _selectedIndex = -1;

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
        Browsable(false)]
        public int SelectedIndex
        {
            get { return _selectedIndex; }
            set
            {
                // Assigning the current value does nothing and raises no event; other values
                // outside -1..Count-1 throw, and -1 clears the selection.
                if (_selectedIndex != value)
                {
                    if (value < -1 || value > (Items.Count - 1))
                    {
                        throw new ArgumentOutOfRangeException("SelectedIndex");
                    }
                    _listBox.SelectedIndex = value;
                    _selectedIndex = value;
                    // Passes false because _selectedIndex was set on the line before;
                    // SetSelectedItem then only rewrites the editor text and repaints the image.
                    SetSelectedItem(value, false);
                    OnSelectedIndexChanged(EventArgs.Empty);

                }

            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
        Browsable(false)]
        public ListBoxExItem SelectedItem
        {
            get
            {
                // Returns null when nothing is selected, so callers that also need the image must
                // check the index first.
                if (_selectedIndex < 0)
                {
                    return null;
                }
                else
                {
                    return this.Items[_selectedIndex];
                }

            }
        }

        [Browsable(true), DefaultValue(AutoCompleteMode.None)]
        public AutoCompleteMode AutoCompleteMode
        {
            get { return this.Editor.AutoCompleteMode; }
            set { this.Editor.AutoCompleteMode = value; }
        }

        [DefaultValue(AutoCompleteSource.None), Browsable(true)]
        public AutoCompleteSource AutoCompleteSource
        {
            get { return this.Editor.AutoCompleteSource; }
            set { this.Editor.AutoCompleteSource = value; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content), Browsable(true), Editor("System.Windows.Forms.Design.ListControlStringCollectionEditor, System.Design, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a", typeof(System.Drawing.Design.UITypeEditor)), Localizable(true)]
        public AutoCompleteStringCollection AutoCompleteCustomSource
        {
            get { return this.Editor.AutoCompleteCustomSource; }
            set { this.Editor.AutoCompleteCustomSource = value; }
        }

        #endregion

        #region method overrides

        /// <summary>
        /// Creates the list box and the drop-down form that hosts it. Hovering over the list moves
        /// the highlight, and a mouse-up commits it. When the form becomes hidden by any route,
        /// ChangeState resets the drop-down button's look.
        /// </summary>
        protected override void InitCore()
        {
            _listBox = new ListBoxEx();
            _listBox.BorderStyle = BorderStyle.None;
            _listBox.ItemHeight = 16;
            _listBox.Dock = DockStyle.Fill;
            _listBox.MouseMove += new MouseEventHandler(ListBoxMouseMove);
            _listBox.MouseUp += new MouseEventHandler(ListBoxMouseUp);

            _dropdownForm = new DropdownForm(this);
            _dropdownForm.Padding = new Padding(2);
            _dropdownForm.Controls.Add(_listBox);
            _dropdownForm.VisibleChanged += (sender, e) =>
            {
                if (!_dropdownForm.Visible)
                {
                    ChangeState();
                }
            };
        }

        /// <summary>
        /// Makes typed text drive the selection by comparing it case-insensitively against each
        /// item's text in order. The first match is selected through SelectedIndex, and that also
        /// replaces the editor text with the item's own casing. If no item matches, the selection
        /// is cleared without changing the text, and SelectedIndexChanged fires only if something
        /// was selected before.
        /// </summary>
        protected override void OnEditorTextChanged()
        {
            // Set by SetSelectedItem while it writes the editor text; the flag is cleared here so
            // it ignores only that one change.
            if (_noFireTextChangedEvent)
            {
                _noFireTextChangedEvent = false;
                return;
            }
            for (int i = 0; i < this.Items.Count; i++)
            {
                ListBoxExItem item = this.Items[i];
                if (string.Compare(item.Text, this.Editor.Text, true) == 0)
                {
                    if (_selectedIndex != i)
                    {
                        this.SelectedIndex = i;
                    }
                    return;
                }
            }
            bool changed = _selectedIndex != -1;
            _selectedIndex = -1;
            this._listBox.SelectedIndex = -1;
            this.Invalidate(this.ImageRect);
            if (changed)
            {
                OnSelectedIndexChanged(EventArgs.Empty);
            }
        }

        protected override void ShowDropdown()
        {

            // Syncs the list highlight with the committed selection before showing the form, so an
            // earlier hover highlight does not carry over.
            this._listBox.SelectedIndex = _selectedIndex;
            this._dropdownForm.Show(this.RectangleToScreen(DropdownButtonRect), CalcDropdownFormSize());
        }

        protected override void HideDropdown()
        {
            this._dropdownForm.Hide();
        }

        /// <summary>
        /// When the list is closed, scrolling toward the user (a negative delta) moves down one
        /// item and scrolling away moves up. Scrolling up with no selection selects item 0. With no
        /// items, the bounds checks stop any change.
        /// </summary>
        protected override void OnMouseWheel(MouseEventArgs e)
        {
            if (!IsDropdown)
            {
                if (e.Delta < 0)
                {
                    if (_selectedIndex < Items.Count - 1)
                    {
                        this.SelectedIndex += 1;
                        SelectAll();
                    }
                }
                else
                {
                    if (_selectedIndex > 0)
                    {
                        this.SelectedIndex -= 1;
                        SelectAll();
                    }
                    else if (_selectedIndex == -1)
                    {
                        if (Items.Count > 0)
                        {
                            SelectedIndex = 0;
                            SelectAll();
                        }
                    }
                }
            }
            base.OnMouseWheel(e);
        }

        protected override bool ProcessKeyPreview(ref Message m)
        {
            // Every key handled below returns true, even when the selection is already at a limit,
            // so the base class never sees those keys.
            if (m.Msg == NativeMethods.WM_KEYDOWN)
            {
                int keyCode = m.WParam.ToInt32();
                switch (keyCode)
                {
                    case (int)Keys.Escape:
                        this.IsDropdown = false;
                        this.ChangeState();
                        this._dropdownForm.Hide();
                        return true;
                    case (int)Keys.PageUp:
                        if (Items.Count > 0)
                        {
                            // Moves up one page less one row and stops at 0: with index 10 and
                            // MaxDropDownItem 8 it goes to 3, and with no selection (-1) it goes
                            // to 0.
                            int index = _selectedIndex - _maxDropDownItem + 1;
                            if (index < 0)
                            {
                                index = 0;
                            }
                            SelectedIndex = index;
                            SelectAll();
                        }
                        return true;
                    case (int)Keys.PageDown:
                        if (Items.Count > 0)
                        {
                            // Counts from 0 when nothing is selected, then moves down
                            // MaxDropDownItem - 1 rows and stops at the last item: index 2 with a
                            // page of 8 and 20 items goes to 9.
                            int index = _selectedIndex;
                            if (index < 0)
                            {
                                index = 0;
                            }
                            index += _maxDropDownItem - 1;
                            if (index > Items.Count - 1)
                            {
                                index = Items.Count - 1;
                            }
                            SelectedIndex = index;
                            SelectAll();
                        }
                        return true;
                    case (int)Keys.Up:
                        if (_selectedIndex > 0)
                        {
                            this.SelectedIndex -= 1;
                            SelectAll();
                        }
                        else if (_selectedIndex == -1)
                        {
                            if (Items.Count > 0)
                            {
                                SelectedIndex = 0;
                                SelectAll();
                            }
                        }
                        return true;
                    case (int)Keys.Down:
                        // With no selection (-1), Down selects item 0 whenever there is at least
                        // one item, because -1 is less than Count - 1.
                        if (_selectedIndex < Items.Count - 1)
                        {
                            this.SelectedIndex += 1;
                            SelectAll();
                        }
                        return true;


                }
            }
            return base.ProcessKeyPreview(ref m);
        }

        protected override void WndProc(ref Message m)
        {
            // The base handles the message first; wheel messages that arrive while the list is
            // open are then redirected to the list box so it scrolls.
            base.WndProc(ref m);
            switch (m.Msg)
            {
                case (int)Messages.MOUSEWHEEL:
                    if (this.IsDropdown)
                    {
                        m.HWnd = this._listBox.Handle;
                        this._listBox.WndProcInternal(ref m);
                    }
                    break;

            }

        }


        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            Rectangle clipRect = ClientRectangle;
            RendererBase renderer = Renderer;
            using (Brush brush = new SolidBrush(Editor.BackColor))
            {
                g.FillRectangle(brush, clipRect);
            }
            Image image = null;
            // Shows DefaultImage when nothing is selected, otherwise the selected item's image;
            // nothing is drawn if that image is null.
            if (_selectedIndex == -1)
            {
                image = this.DefaultImage;
            }
            else
            {
                image = this.SelectedItem.Image;
            }

            if (image != null)
            {
                renderer.DrawImage(new ImageRenderEventArgs(g, image, ImageRect));
            }

            using (CustomComboBoxDropdownButtonRenderEventArgs arg = new CustomComboBoxDropdownButtonRenderEventArgs(this, g, DropdownButtonRect, this.DropdownButtonState))
            {
                renderer.DrawCustomComboBoxDropdownButton(arg);
            }
            renderer.DrawBorder(new BorderRenderEventArgs(g, clipRect));
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            if (disposing)
            {
                // The removal uses a new delegate, and it still detaches the handler because
                // delegates compare equal by target and method.
                RendererManager.RendererChanged -= new EventHandler(RendererChanged);
                this._listBox.Dispose();
                this._dropdownForm.Dispose();
            }
        }

        #endregion

        #region method defines
        /// <summary>
        /// Leaves the button looking hovered if the pointer is still over it, for example after the
        /// list is closed by clicking the button itself.
        /// </summary>
        internal void ChangeState()
        {
            if (!this.DropdownButtonRect.Contains(this.PointToClient(Control.MousePosition)))
            {
                this.DropdownButtonState = ControlState.Normal;
            }
        }

        /// <summary>
        /// Sets the index directly, with no bounds check, list sync, text update or event.
        /// </summary>
        internal void SetSelectedIndex(int index)
        {
            _selectedIndex = index;
        }

        internal void ChangeListBoxSelectedIndex()
        {
            _listBox.SelectedIndex = _selectedIndex;
        }
        #endregion

        #region event handles
        private void ListBoxMouseUp(object sender, MouseEventArgs e)
        {
            // Commits whatever the hover tracking last highlighted; the change test runs before
            // SetSelectedItem, which stores the new index.
            this.ChangeState();
            bool changed = _selectedIndex != _listBox.SelectedIndex;
            SetSelectedItem(_listBox.SelectedIndex);
            this._dropdownForm.Hide();
            if (changed)
            {
                OnSelectedIndexChanged(EventArgs.Empty);
            }
        }

        private void ListBoxMouseMove(object sender, MouseEventArgs e)
        {
            // Negative results are ignored, so moving over empty list space keeps the last
            // highlight.
            int index = this._listBox.IndexFromPoint(e.Location);
            if (index >= 0)
            {
                this._listBox.SelectedIndex = index;
            }
        }
        private void SetSelectedItem(int index)
        {
            SetSelectedItem(index, true);
        }

        /// <summary>
        /// With setIndex true, the index is stored first and the method returns early if it is
        /// unchanged. With false, the caller has already stored it.
        /// </summary>
        private void SetSelectedItem(int index, bool setIndex)
        {
            if (setIndex)
            {
                if (_selectedIndex == index)
                {
                    return;
                }
                _selectedIndex = index;
            }
            // The flag surrounds the text write so OnEditorTextChanged does not treat this write
            // as user input; it is cleared afterwards in case the text did not change.
            _noFireTextChangedEvent = true;
            if (_selectedIndex != -1)
            {
                ListBoxExItem item = SelectedItem;
                Editor.Text = item.Text;
                SelectAll();
            }
            else
            {
                Editor.Text = string.Empty;
            }
            _noFireTextChangedEvent = false;
            Invalidate(ImageRect);
        }

        /// <summary>
        /// Width matches the control, and height is the visible row count times ItemHeight plus the
        /// form padding. With 20 items, 8 visible rows, a height of 16 and padding 2, that gives
        /// 8*16+4 = 132; 3 items give 52.
        /// </summary>
        private Size CalcDropdownFormSize()
        {
            int width = Width;
            int height = (Items.Count > _maxDropDownItem) ? (ItemHeight * _maxDropDownItem) : (Items.Count * ItemHeight);
            height += _dropdownForm.Padding.Vertical;
            return new Size(width, height);
        }

        #endregion

        #region change event handles
        private void RendererChanged(object sender, EventArgs e)
        {
            // Repaints the control's own surface but not its child controls.
            Invalidate(false);
        }

        private void SelectAll()
        {
            Editor.SelectAll();
        }

        private bool _noFireTextChangedEvent = false;
        #endregion
    }

}
