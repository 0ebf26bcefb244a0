using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Zalteno.Controls
{
    /// <summary>
    /// 可编辑下拉框的基类：左边是图片，中间是编辑框，右边是下拉按钮。
    /// </summary>
    public abstract class ComboBoxBase : Control, IPopupControl
    {
        #region 字段

        private TextBox _editor;
        private Image _defaultImage;
        private ControlState _dropdownButtonState;
        private bool _isDropdown;
        private IPopupServiceControl _popupService = new HookPopupController();

        #endregion

        #region 构造函数

        /// <summary>
        /// The control never takes focus itself because Selectable is off; OnGotFocus and
        /// OnMouseDown pass focus on to the embedded editor.
        /// </summary>
        protected ComboBoxBase()
        {
            SetStyle(ControlStyles.UserPaint | ControlStyles.ResizeRedraw |
                ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
            SetStyle(ControlStyles.Selectable, false);

            _editor = new TextBox();
            _editor.BorderStyle = BorderStyle.None;
            _editor.TextChanged += (sender, e) => OnEditorTextChanged();
            Controls.Add(_editor);

            // InitCore runs inside the base constructor, so it runs before any derived constructor
            // body. Overrides must not rely on state that such a body sets.
            InitCore();
        }

        #endregion

        #region 公共属性

        /// <summary>
        /// 没有选中项时显示的图片。
        /// </summary>
        [DefaultValue(null)]
        public Image DefaultImage
        {
            get { return _defaultImage; }
            set
            {
                _defaultImage = value;
                Invalidate(ImageRect);
            }
        }

        IPopupServiceControl IPopupControl.PopupService
        {
            get { return _popupService; }
        }

        #endregion

        #region 保护属性

        protected override Size DefaultSize
        {
            get { return new Size(150, 22); }
        }

        protected TextBox Editor
        {
            get { return _editor; }
        }

        /// <summary>
        /// 左边显示图片的正方形区域。
        /// </summary>
        protected Rectangle ImageRect
        {
            get
            {
                // Keeps a 2-pixel margin on every side. At the default 150x22 size this gives an
                // 18x18 square at (2,2).
                int size = ClientSize.Height - 4;
                return new Rectangle(2, 2, size, size);
            }
        }

        /// <summary>
        /// 右边下拉按钮的正方形区域。
        /// </summary>
        protected Rectangle DropdownButtonRect
        {
            get
            {
                int size = ClientSize.Height;
                // A full-height square on the right edge. At 150x22 it is (128,0,22,22).
                return new Rectangle(ClientSize.Width - size, 0, size, size);
            }
        }

        protected ControlState DropdownButtonState
        {
            get { return _dropdownButtonState; }
            set
            {
                if (_dropdownButtonState != value)
                {
                    _dropdownButtonState = value;
                    Invalidate(DropdownButtonRect);
                }
            }
        }

        /// <summary>
        /// 下拉列表是否打开；下拉窗体隐藏时也会置为 false。
        /// </summary>
        protected internal bool IsDropdown
        {
            get { return _isDropdown; }
            set { _isDropdown = value; }
        }

        protected RendererBase Renderer
        {
            get { return RendererManager.Renderer; }
        }

        #endregion

        #region 公共函数

        /// <summary>
        /// 关闭下拉列表。
        /// </summary>
        public void ClosePopup()
        {
            // Hiding the popup may already clear IsDropdown through the popup's visibility
            // handler. Setting it here also covers the case where the popup was not visible.
            HideDropdown();
            IsDropdown = false;
        }

        #endregion

        #region 抽象函数

        protected abstract void InitCore();

        protected abstract void OnEditorTextChanged();

        protected abstract void ShowDropdown();

        protected abstract void HideDropdown();

        #endregion

        #region 覆盖函数

        protected override void OnLayout(LayoutEventArgs levent)
        {
            base.OnLayout(levent);
            // The editor fills the gap between the image and the button, with 2 pixels on each
            // side. At 150x22 it starts at x=22 and is 128-22-2=104 wide.
            int left = ImageRect.Right + 2;
            _editor.Location = new Point(left, (ClientSize.Height - _editor.Height) / 2);
            _editor.Width = DropdownButtonRect.Left - left - 2;
        }

        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);
            _editor.Focus();
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            _editor.Focus();
            if (e.Button == MouseButtons.Left && DropdownButtonRect.Contains(e.Location))
            {
                // The button stays Pressed while the list is open, because the move, up and leave
                // handlers skip updates while IsDropdown is true.
                DropdownButtonState = ControlState.Pressed;
                if (IsDropdown)
                {
                    ClosePopup();
                }
                else
                {
                    ShowDropdown();
                    IsDropdown = true;
                }
            }
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            if (!IsDropdown)
            {
                DropdownButtonState = DropdownButtonRect.Contains(e.Location) ? ControlState.Hover : ControlState.Normal;
            }
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            // A press is kept until the mouse is released, even if the cursor leaves the button
            // while dragging.
            if (!IsDropdown && DropdownButtonState != ControlState.Pressed)
            {
                DropdownButtonState = DropdownButtonRect.Contains(e.Location) ? ControlState.Hover : ControlState.Normal;
            }
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            if (!IsDropdown)
            {
                DropdownButtonState = ControlState.Normal;
            }
        }

        #endregion
    }
}
