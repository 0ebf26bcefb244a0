/*
 * Implements an editable combo box whose list is a UrlListBox hosted in a separate DropdownForm.
 * The committed selection lives in _selectedIndex, while the list box's own SelectedIndex follows
 * the mouse while the list is open and is copied back on mouse-up. Text typed into Editor is
 * matched case-insensitively against the items to pick a selection, and programmatic text changes
 * set _noFireTextChangedEvent so matching is skipped for them. Keyboard preview moves the
 * selection by one item or by a page of MaxDropDownItem items, and the painted image follows the
 * selected item. Items and the other list box properties depend on InitCore having created
 * _listBox.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.ComponentModel.Design;
using System.Drawing.Design;

namespace Zalteno.Controls
{
    /// <summary>
    /// Wedit 类似的 ComboBox
    /// </summary>
    public class UrlComboBox : ComboBoxBase
    {
        #region 事件

        /// <summary>
        /// Key for the SelectedIndexChanged handlers in the component's Events list.
        /// </summary>
        private static readonly object EventSelectedIndexChanged = new object();

        #endregion
        #region 字段

        DropdownForm _dropdownForm;
        UrlListBox _listBox;
        /// <summary>
        /// Set while SetSelectedItem writes Editor.Text, so OnEditorTextChanged skips matching the
        /// text it just set.
        /// </summary>
        bool _noFireTextChangedEvent = false;
        /// <summary>
        /// Caps the dropdown height in rows and sets the step for PageUp and PageDown.
        /// </summary>
        int _maxDropDownItem = 8;
        /// <summary>
        /// Committed selection, -1 for none; it can differ from _listBox.SelectedIndex while the
        /// dropdown is open.
        /// </summary>
        int _selectedIndex = -1;

        #endregion

        #region 构造函数

        public UrlComboBox() {
            // Subscribes to a static event; Dispose removes the handler again.
            RendererManager.RendererChanged += new EventHandler(RendererChanged);
        }

        #endregion

        #region 事件
        /// <summary>
        /// 在 _ 属性值更改后发生。
        /// </summary>
        public event EventHandler SelectedIndexChanged {
            add { Events.AddHandler(EventSelectedIndexChanged, value); }
            remove { Events.RemoveHandler(EventSelectedIndexChanged, value); }
        }

        protected void OnSelectedIndexChanged(EventArgs e) {
            EventHandler handler = Events[EventSelectedIndexChanged] as EventHandler;
            if (handler != null) {
                handler(this, e);
            }
        }
        #endregion
        #region 属性

        /// <summary>
        /// 获取向下列表中的项。
        /// </summary>
        [MergableProperty(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Localizable(true)]
        public ListBoxExItemCollection Items {
            get { return _listBox.Items; }
        }

        [DefaultValue(8)]
        public int MaxDropDownItem {
            get { return _maxDropDownItem; }
            // The value is used directly by CalcDropdownFormSize and by the PageUp and PageDown
            // steps.
            set {
                if (_maxDropDownItem != value) {
                    _maxDropDownItem = value;
                }
            }
        }

        [DefaultValue(16)]
        public int ItemHeight {
            get { return _listBox.ItemHeight; }
            set {
                if (_listBox.ItemHeight != value) {
                    _listBox.ItemHeight = value;
                }
            }
        }

        [DefaultValue(false)]
        public bool Sorted {
            get { return _listBox.Sorted; }
            set {
                _listBox.Sorted = value;
            }
        }


        /// <summary>
        /// 获取或设置指定项的从零开始的索引。
        /// </summary>
        /// <value>基于零的索引，用于指定列表中当前选定的项。</value>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public int SelectedIndex {
            get { return _selectedIndex; }
            set {
                // Assigning the current value does nothing and raises no event; other values must
                // lie between -1 and Items.Count - 1.
                if (_selectedIndex != value) {
                    if (value < -1 || value > Items.Count - 1) {
                        throw new ArgumentOutOfRangeException("SelectedIndex");
                    }
                    _listBox.SelectedIndex = value;
                    _selectedIndex = value;
                    // false keeps SetSelectedItem from reassigning _selectedIndex, so it only
                    // refreshes the editor text and image.
                    SetSelectedItem(value, false);
                    OnSelectedIndexChanged(EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// 获取 ComboBoxEx 中当前选定的项。
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public ListBoxExItem SelectedItem {
            get {
                // Returns null when nothing is selected.
                if (_selectedIndex < 0) {
                    return null;
                }
                return Items[_selectedIndex];
            }
        }

        [Browsable(true), DefaultValue(AutoCompleteMode.None)]
        public AutoCompleteMode AutoCompleteMode {
            get {
                // The auto-complete properties pass straight through to the inner Editor.
                return Editor.AutoCompleteMode;
            }
            set {
                Editor.AutoCompleteMode = value;
            }
        }
        [Browsable(true), DefaultValue(AutoCompleteSource.None)]
        public AutoCompleteSource AutoCompleteSource {
            get {
                return Editor.AutoCompleteSource;
            }
            set {
                Editor.AutoCompleteSource = value;
            }
        }

        [Localizable(true),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
        Editor("System.Windows.Forms.Design.ListControlStringCollectionEditor, System.Design, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a", typeof(UITypeEditor))]
        [Browsable(true)]
        public AutoCompleteStringCollection AutoCompleteCustomSource {
            get {
                return Editor.AutoCompleteCustomSource;
            }
            set {
                Editor.AutoCompleteCustomSource = value;
            }
        }

        #endregion

        #region 方法

        /// <summary>
        /// Builds the list box that fills the padded dropdown form; hover and mouse-up on it drive
        /// the selection.
        /// </summary>
        protected override void InitCore() {
            _listBox = new UrlListBox();
            _listBox.BorderStyle = BorderStyle.None;
            _listBox.ItemHeight = 16;
            _listBox.Dock = DockStyle.Fill;
            _listBox.MouseMove += new MouseEventHandler(ListBoxMouseMove);
            _listBox.MouseUp += new MouseEventHandler(ListBoxMouseUp);

            _dropdownForm = new DropdownForm(this);
            _dropdownForm.Padding = new Padding(2);
            _dropdownForm.Controls.Add(_listBox);
            // However the dropdown gets hidden, the button's hover state is rechecked.
            _dropdownForm.VisibleChanged += (sender, e) => {
                if (!_dropdownForm.Visible) {
                    ChangeState();
                }
            };
        }

        protected override void OnEditorTextChanged() {
            // Text written by SetSelectedItem skips matching; the flag is cleared here so the next
            // user edit is matched.
            if (_noFireTextChangedEvent) {
                _noFireTextChangedEvent = false;
                return;
            }
            // The first item whose text equals the editor text, ignoring case, becomes the
            // selection through SelectedIndex, which raises SelectedIndexChanged.
            for (int i = 0; i < Items.Count; i++) {
                ListBoxExItem item = Items[i];
                if (string.Compare(item.Text, Editor.Text, true) == 0) {
                    if (_selectedIndex != i) {
                        SelectedIndex = i;
                    }
                    return;
                }
            }
            // No match clears the selection and repaints the image area; the event is raised only
            // if something was selected before.
            bool changed = _selectedIndex != -1;
            _selectedIndex = -1;
            _listBox.SelectedIndex = -1;
            Invalidate(ImageRect);
            if (changed) {
                OnSelectedIndexChanged(EventArgs.Empty);
            }
        }

        protected override void ShowDropdown() {
            // The list opens on the committed selection rather than the last hovered row.
            _listBox.SelectedIndex = _selectedIndex;
            // The form is positioned from the dropdown button's screen rectangle and sized by
            // CalcDropdownFormSize.
            _dropdownForm.Show(RectangleToScreen(DropdownButtonRect), CalcDropdownFormSize());
        }

        protected override void HideDropdown() {
            _dropdownForm.Hide();
        }

        protected override bool ProcessKeyPreview(ref Message m) {
            if (m.Msg == (int)(Messages.KEYDOWN)) {
                switch (m.WParam.ToInt32()) {
                    // Each key handled below returns true so it is consumed here.
                    case (int)(Keys.Escape):
                        IsDropdown = false;
                        ChangeState();
                        _dropdownForm.Hide();
                        return true;
                    case (int)(Keys.PageUp):
                        if (Items.Count > 0) {
                            // PageUp moves back MaxDropDownItem - 1 items and stops at 0. Example:
                            // index 10 with 8 gives 3; index -1 gives -8, clamped to 0.
                            int pageUpIndex = _selectedIndex - _maxDropDownItem + 1;
                            if (pageUpIndex < 0) {
                                pageUpIndex = 0;
                            }
                            SelectedIndex = pageUpIndex;
                            SelectAll();
                        }
                        return true;
                    case (int)(Keys.PageDown):
                        if (Items.Count > 0) {
                            // PageDown starts from 0 when nothing is selected and stops at the
                            // last item. Example: no selection, 8 per page and 5 items give 7,
                            // clamped to 4.
                            int pageDownIndex = _selectedIndex;
                            if (pageDownIndex < 0) {
                                pageDownIndex = 0;
                            }
                            pageDownIndex += _maxDropDownItem - 1;
                            if (pageDownIndex > Items.Count - 1) {
                                pageDownIndex = Items.Count - 1;
                            }

                            SelectedIndex = pageDownIndex;
                            SelectAll();
                        }
                        return true;
                    case (int)(Keys.Up):
                        // Up from no selection picks the first item; at index 0 it does nothing.
                        if (_selectedIndex > 0) {
                            SelectedIndex -= 1;
                            SelectAll();
                        }
                        else if (_selectedIndex == -1 && Items.Count > 0) {
                            SelectedIndex = 0;
                            SelectAll();
                        }
                        return true;
                    case (int)(Keys.Down):
                        // Down from -1 selects item 0 when the list has items; with an empty list
                        // -1 < -1 fails and nothing happens.
                        if (_selectedIndex < Items.Count - 1) {
                            SelectedIndex += 1;
                            SelectAll();
                        }
                        return true;
                }
            }
            return base.ProcessKeyPreview(ref m);
        }

        protected override void WndProc(ref Message m) {
            // While the dropdown is open, wheel messages received by the combo are retargeted to
            // the list box so the list scrolls.
            base.WndProc(ref m);
            switch ((Messages)m.Msg) {
                case Messages.MOUSEWHEEL:
                    if (IsDropdown) {
                        m.HWnd = _listBox.Handle;
                        _listBox.WndProcInternal(ref m);
                    }
                    break;
                default:
                    break;
            }
        }

        protected override void OnPaint(PaintEventArgs e) {
            Graphics g = e.Graphics;
            Rectangle rect = ClientRectangle;
            RendererBase renderer = this.Renderer;
            using (Brush bkg = new SolidBrush(Editor.BackColor)) {
                g.FillRectangle(bkg, rect);
            }
            Image img = null;
            // With no selection DefaultImage is shown; otherwise the selected item's own image,
            // which may be null and is then skipped.
            if (_selectedIndex == -1) {
                img = DefaultImage;
            }
            else {
                img = SelectedItem.Image;
            }
            if (img != null) {
                renderer.DrawImage(new ImageRenderEventArgs(g, img, ImageRect));
            }
            using (UrlComboBoxDropdownButtonRenderEventArgs args = new UrlComboBoxDropdownButtonRenderEventArgs(this, g, DropdownButtonRect, DropdownButtonState)) {
                renderer.DrawUrlComboBoxDropdownButton(args);
            }
            renderer.DrawBorder(new BorderRenderEventArgs(g, rect));
        }

        protected override void Dispose(bool disposing) {
            base.Dispose(disposing);
            if (disposing) {
                // A new delegate with the same target and method removes the one added in the
                // constructor, so the static event no longer references this control.
                RendererManager.RendererChanged -= new EventHandler(RendererChanged);
                _listBox.Dispose();
                _dropdownForm.Dispose();
            }
        }

        internal void ChangeState() {
            // The dropdown button returns to Normal unless the mouse is still over it.
            if (!DropdownButtonRect.Contains(PointToClient(MousePosition))) {
                DropdownButtonState = ControlState.Normal;
            }
        }

        /// <summary>
        /// Sets the committed index without touching the text or list box and without raising the
        /// event.
        /// </summary>
        internal void SetSelectedIndex(int index) {
            _selectedIndex = index;
        }

        internal void ChangeListBoxSelectedIndex() {
            _listBox.SelectedIndex = _selectedIndex;
        }

        #endregion
        #region 内部处理方法

        void ListBoxMouseUp(object sender, MouseEventArgs e) {
            ChangeState();
            // Compared before SetSelectedItem, which overwrites _selectedIndex.
            bool changed = _selectedIndex != _listBox.SelectedIndex;
            SetSelectedItem(_listBox.SelectedIndex);
            _dropdownForm.Hide();
            if (changed) {
                OnSelectedIndexChanged(EventArgs.Empty);
            }
        }

        void ListBoxMouseMove(object sender, MouseEventArgs e) {
            // The hovered row becomes the list box selection; points outside all items are
            // ignored.
            int index = _listBox.IndexFromPoint(e.Location);
            if (index >= 0) {
                _listBox.SelectedIndex = index;
            }
        }

        private void SetSelectedItem(int index) {
            SetSelectedItem(index, true);
        }

        /// <summary>
        /// With setIndex true an unchanged index returns early; with false the caller has already
        /// stored the index and only text and image are refreshed.
        /// </summary>
        private void SetSelectedItem(int index, bool setIndex) {
            if (setIndex) {
                if (_selectedIndex == index) {
                    return;
                }
                _selectedIndex = index;
            }
            // The flag surrounds the Editor.Text assignment so OnEditorTextChanged ignores it;
            // SelectAll then highlights the new text.
            _noFireTextChangedEvent = true;
            if (_selectedIndex != -1) {
                ListBoxExItem item = SelectedItem;
                Editor.Text = item.Text;
                SelectAll();
            }
            else {
                Editor.Text = string.Empty;
            }
            _noFireTextChangedEvent = false;
            Invalidate(ImageRect);
        }

        private Size CalcDropdownFormSize() {
            int width = Width;

            // Shows at most MaxDropDownItem rows plus the form padding. Example: 20 items, 8 rows
            // of 16 pixels and padding 2 give 128 + 4 = 132; the width matches the combo.
            int height = Items.Count > _maxDropDownItem ? (ItemHeight * _maxDropDownItem) : (Items.Count * ItemHeight);
            height += _dropdownForm.Padding.Vertical;

            return new Size(width, height);
        }

        private void RendererChanged(object sender, EventArgs e) {
            // Repaints the control when the shared renderer changes.
            Invalidate(false);
        }

        #endregion

        private void SelectAll() {
            Editor.SelectAll();
        }

    }
}
