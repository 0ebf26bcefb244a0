using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Windows.Forms;

namespace Zalteno.Controls
{
    /// <summary>
    /// FormWndlessControlManager 管理窗体上的非窗口控件：绘制、命中测试、鼠标消息和文字提示。
    /// <para>FormWndlessControlManager Holds a form's non-window controls: painting, hit testing, mouse input and tool tips.</para>
    /// </summary>
    internal class FormWndlessControlManager : IDisposable
    {
        #region Private Fields

        /// <summary>
        /// 非窗口控件所在的窗口控件。
        /// <para>The window control that hosts the controls.</para>
        /// </summary>
        private Control _owner;

        /// <summary>
        /// 非窗口控件集合。
        /// <para>The non-window controls.</para>
        /// </summary>
        private FormWndlessControlCollection _controls;

        /// <summary>
        /// 显示按钮文字提示的 ToolTip。
        /// <para>ToolTip that shows the buttons' tips.</para>
        /// </summary>
        private ToolTip _toolTip = new ToolTip();

        /// <summary>
        /// 当前显示文字提示的控件。
        /// <para>The control whose tip is shown.</para>
        /// </summary>
        private FormWndlessControl _toolTipControl;

        #endregion Private Fields

        #region Constructors

        /// <summary>
        /// 初始化 FormWndlessControlManager 类的新实例。
        /// <para>Initializes a new instance of FormWndlessControlManager.</para>
        /// </summary>
        /// <param name="owner">非窗口控件所在的窗口控件。<para>The window control that hosts the controls.</para></param>
        public FormWndlessControlManager(Control owner)
        {
            _owner = owner;
            _controls = new FormWndlessControlCollection(owner);
        }

        #endregion Constructors

        #region Public Properties

        /// <summary>
        /// 非窗口控件集合。
        /// <para>The non-window controls.</para>
        /// </summary>
        public FormWndlessControlCollection Controls
        {
            get { return _controls; }
        }

        #endregion Public Properties

        #region Public Methods

        /// <summary>
        /// 把鼠标移动传给可见的控件，并显示或隐藏按钮的文字提示。
        /// <para>Passes a mouse move to the visible controls and shows or hides the buttons' tips.</para>
        /// </summary>
        public void MouseMove(MouseEventArgs e)
        {
            // Every visible control gets the move first. A button takes over the tip only if it is
            // not already the tip control, so moving inside the same button does not re-show the
            // tip.
            foreach (FormWndlessControl control in VisibleControls())
            {
                control.OnMouseMove(e);
                FormWndlessButton button = control as FormWndlessButton;
                if (button != null && button.NeedShowToolTip && button != _toolTipControl
                    && button.Rectangle.Contains(e.Location) && !string.IsNullOrEmpty(button.ToolTipText))
                {
                    // The previous tip is hidden before switching, so only one tip is shown at a
                    // time.
                    HideToolTip();
                    _toolTipControl = button;
                    // The tip goes at the button's bottom-left corner, in the owner's client
                    // coordinates.
                    _toolTip.Show(button.ToolTipText, _owner, button.Left, button.Bottom);
                }
            }

            // This check runs after the loop. The tip is dropped once its button is hidden or the
            // pointer has left it, even when no other button takes over.
            if (_toolTipControl != null
                && (!_toolTipControl.Visible || !_toolTipControl.Rectangle.Contains(e.Location)))
            {
                HideToolTip();
            }
        }

        /// <summary>
        /// 把鼠标按下传给可见的控件。
        /// <para>Passes a mouse press to the visible controls.</para>
        /// </summary>
        public void MouseDown(MouseEventArgs e)
        {
            foreach (FormWndlessControl control in VisibleControls())
            {
                control.OnMouseDown(e);
            }
        }

        /// <summary>
        /// 把鼠标弹起传给可见的控件（按钮在其上按下并弹起时触发自己的 Click）。
        /// <para>Passes a mouse release to the visible controls (a button pressed and released on raises its own Click).</para>
        /// </summary>
        public void MouseUp(MouseEventArgs e)
        {
            foreach (FormWndlessControl control in VisibleControls())
            {
                control.OnMouseUp(e);
            }
        }

        /// <summary>
        /// 把鼠标离开传给可见的控件并隐藏文字提示。
        /// <para>Passes a mouse leave to the visible controls and hides the tip.</para>
        /// </summary>
        public void MouseLeave(EventArgs e)
        {
            foreach (FormWndlessControl control in VisibleControls())
            {
                control.OnMouseLeave(e);
            }
            HideToolTip();
        }

        /// <summary>
        /// 绘制可见的控件。
        /// <para>Paints the visible controls.</para>
        /// </summary>
        /// <param name="g">System.Drawing.Graphics</param>
        /// <param name="clip">System.Drawing.Rectangle</param>
        public void OnPaint(Graphics g, Rectangle clip)
        {
            foreach (FormWndlessControl control in VisibleControls())
            {
                control.OnPaint(g, clip);
            }
        }

        /// <summary>
        /// 命中测试：点下有可见的控件时返回 true 和它的 HitTestCode（后加入的控件在上）。
        /// <para>Hit test: true with the HitTestCode of the visible control under the point (later controls lie on top).</para>
        /// </summary>
        /// <param name="clientPoint">客户区坐标。<para>Client coordinates.</para></param>
        /// <param name="hitTestCode">命中测试代码。<para>Hit test code.</para></param>
        public bool HitTest(Point clientPoint, out int hitTestCode)
        {
            // Walking from the end lets the last-added control win where rectangles overlap. A
            // forward walk would let a covered control answer.
            for (int i = _controls.Count - 1; i >= 0; i--)
            {
                FormWndlessControl control = _controls[i];
                if (control.Visible && control.Rectangle.Contains(clientPoint))
                {
                    hitTestCode = control.HitTestCode;
                    return true;
                }
            }
            // HTCLIENT comes back with false, so a caller that ignores the result still gets the
            // plain client code.
            hitTestCode = WHITTESTCODE.HTCLIENT;
            return false;
        }

        /// <summary>
        /// 释放控件和 ToolTip。
        /// <para>Disposes the controls and the tool tip.</para>
        /// </summary>
        public void Dispose()
        {
            // The loop runs over _controls itself. Clear comes after the loop because changing a
            // Collection during foreach throws.
            foreach (FormWndlessControl control in _controls)
            {
                control.Dispose();
            }
            _controls.Clear();
            _toolTip.Dispose();
            _toolTipControl = null;
            _owner = null;
        }

        #endregion Public Methods

        #region Private Methods

        /// <summary>
        /// 可见的控件（副本：Click 处理可能关闭窗体并释放控件）。
        /// <para>The visible controls (a copy: a Click handler may close the form and dispose them).</para>
        /// </summary>
        private List<FormWndlessControl> VisibleControls()
        {
            List<FormWndlessControl> visible = new List<FormWndlessControl>();
            foreach (FormWndlessControl control in _controls)
            {
                if (control.Visible)
                {
                    visible.Add(control);
                }
            }
            return visible;
        }

        /// <summary>
        /// 隐藏文字提示。
        /// <para>Hides the tip.</para>
        /// </summary>
        private void HideToolTip()
        {
            if (_toolTipControl != null)
            {
                _toolTip.Hide(_owner);
                _toolTipControl = null;
            }
        }

        #endregion Private Methods

        #region FormWndlessControlCollection

        /// <summary>
        /// 非窗口控件集合：加入的控件以所在的窗口控件为 Parent，并得到一个 Handle。
        /// <para>Non-window control collection: an added control gets the owner as Parent and a Handle.</para>
        /// </summary>
        internal class FormWndlessControlCollection : Collection<FormWndlessControl>
        {
            /// <summary>
            /// 非窗口控件所在的窗口控件。
            /// <para>The window control that hosts the controls.</para>
            /// </summary>
            private Control _owner;

            /// <summary>
            /// 最后分配的控件句柄。
            /// <para>The last handle given.</para>
            /// </summary>
            private int _lastHandle;

            public FormWndlessControlCollection(Control owner)
            {
                _owner = owner;
            }

            /// <summary>
            /// Add and Insert both pass through here. Every added item gets the owner as Parent and
            /// a new handle.
            /// </summary>
            protected override void InsertItem(int index, FormWndlessControl item)
            {
                item.Parent = _owner;
                // Pre-increment: the first control gets handle 1, never 0. Handles only grow, so a
                // control that is added again gets a new one.
                item.Handle = ++_lastHandle;
                base.InsertItem(index, item);
            }
        }

        #endregion FormWndlessControlCollection
    }
}
