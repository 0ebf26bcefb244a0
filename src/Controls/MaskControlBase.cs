/*
 * Provides a native window laid over part of a host window as the host's sibling under the same
 * parent; it paints whatever a subclass draws and passes mouse input through to the window
 * beneath. A subclass supplies the host handle and a rectangle in the parent's client coordinates,
 * and CreateHandle must run before SetVisible or SetBounds, since both act on Handle. Each
 * WM_PAINT is wrapped in BeginPaint and EndPaint around the subclass's OnPaint, and Dispose
 * destroys the handle only if one exists.
 */
namespace Zalteno.Controls
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;

    using Zalteno.Controls.Win32;
    using Zalteno.Controls.Win32.Struct;

    /// <summary>
    /// 盖在宿主窗口一部分上面的本机窗口, 内容由子类在 WM_PAINT 时绘制.
    /// </summary>
    internal abstract class MaskControlBase : NativeWindow, IDisposable
    {
        #region 构造函数

        /// <summary>
        /// 初始化 MaskControlBase 类的新实例.
        /// </summary>
        /// <param name="hWnd">被遮盖的宿主窗口.</param>
        /// <param name="bounds">在宿主父窗口客户区中的位置.</param>
        protected MaskControlBase(IntPtr hWnd, Rectangle bounds)
        {
            _hWnd = hWnd;
            _bounds = bounds;
        }

        #endregion


        #region 公共函数

        /// <summary>
        /// 创建窗口: 宿主的同级子窗口 (与宿主在同一父窗口中), 以便盖住宿主的非客户区.
        /// </summary>
        internal void CreateHandle()
        {
            CreateParams cp = new CreateParams();
            cp.Caption = string.Empty;
            // A child of the host itself would be clipped to the host's client area.
            cp.Parent = NativeMethods.GetParent(_hWnd);
            // WS_CLIPSIBLINGS stops overlapping siblings from drawing into each other's areas.
            cp.Style = WS_CHILD | WS_CLIPSIBLINGS;
            // WS_EX_TRANSPARENT makes siblings beneath paint first, so any area the subclass
            // leaves undrawn shows them.
            cp.ExStyle = WS_EX_TRANSPARENT;
            cp.X = _bounds.X;
            cp.Y = _bounds.Y;
            cp.Width = _bounds.Width;
            cp.Height = _bounds.Height;
            CreateHandle(cp);
        }

        /// <summary>
        /// 显示 (不激活) 或隐藏窗口.
        /// </summary>
        internal void SetVisible(bool visible)
        {
            // SW_SHOWNA shows the window without activating it, so focus stays where it was.
            NativeMethods.ShowWindow(Handle, (int)(visible ? ShowWindowFlags.SW_SHOWNA : ShowWindowFlags.SW_HIDE));
        }

        /// <summary>
        /// 设置窗口的位置与大小, 并放在同级窗口的最上面.
        /// </summary>
        internal void SetBounds(Rectangle bounds)
        {
            // A zero insert-after handle is HWND_TOP, putting the window above its siblings;
            // SWP_NOACTIVATE leaves focus untouched.
            NativeMethods.SetWindowPos(Handle, IntPtr.Zero, bounds.X, bounds.Y, bounds.Width, bounds.Height, (uint)SetWindowPosFlags.SWP_NOACTIVATE);
        }

        /// <summary>
        /// 销毁窗口.
        /// </summary>
        public void Dispose()
        {
            if (Handle != IntPtr.Zero)
            {
                DestroyHandle();
            }
        }

        #endregion


        #region 私有函数

        /// <summary>
        /// 绘制窗口内容.
        /// </summary>
        /// <param name="hWnd">本窗口的句柄.</param>
        protected abstract void OnPaint(IntPtr hWnd);

        protected override void WndProc(ref Message m)
        {
            switch (m.Msg)
            {
                case WM_PAINT:
                    PAINTSTRUCT paintStruct = new PAINTSTRUCT();
                    // BeginPaint validates the update region; skipping it would leave the region
                    // invalid and WM_PAINT would keep arriving.
                    NativeMethods.BeginPaint(m.HWnd, ref paintStruct);
                    OnPaint(m.HWnd);
                    NativeMethods.EndPaint(m.HWnd, ref paintStruct);
                    m.Result = IntPtr.Zero;
                    break;
                case NativeConstants.WM_NCHITTEST:
                    //鼠标消息交给下面的宿主窗口.
                    m.Result = (IntPtr)HTTRANSPARENT;
                    break;
                default:
                    base.WndProc(ref m);
                    break;
            }
        }

        #endregion


        private const int WS_CHILD = 0x40000000;
        private const int WS_CLIPSIBLINGS = 0x04000000;
        private const int WS_EX_TRANSPARENT = 0x00000020;
        private const int WM_PAINT = 0x000F;
        private const int HTTRANSPARENT = -1;

        /// <summary>
        /// The covered window; only its parent is read, when the handle is created.
        /// </summary>
        private IntPtr _hWnd;
        /// <summary>
        /// Initial position read only by CreateHandle; later SetBounds calls do not update it.
        /// </summary>
        private Rectangle _bounds;
    }
}
