/*
 * Subclasses an existing window handle so its non-client frame uses a configured caption height
 * and border width instead of the system metrics. WndProc routes frame-related messages to
 * handlers: WM_NCCALCSIZE shrinks the client rectangle, WM_GETMINMAXINFO sets maximize and
 * tracking limits, WM_SIZE rebuilds the rounded window region, and WM_NCPAINT paints the frame
 * into an off-screen buffer and copies it to a DC obtained from GetDC. Activation, caption hover
 * and move messages call Invalidate so the frame is repainted. The IFormInfo object supplies the
 * configured sizes and is read by the handlers until Dispose, which restores the original window
 * procedure.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Security.Permissions;
using System.Windows.Forms;

using Zalteno.Controls.Win32;
using Zalteno.Controls.Win32.Struct;
using Zalteno.Controls.Win32.Const;

namespace Zalteno.Controls.Controls
{
    /// <summary>
    /// 表示窗体非客户区NativeWindow类。
    /// </summary>
    internal class FormNativeWidow : NativeWindow, IDisposable
    {
        #region 常量

        /// <summary>
        /// Combine modes for CombineRgn; GetDC uses RGN_COPY to duplicate the update region into a
        /// new region handle.
        /// </summary>
        public const int RGN_AND = 1;
        public const int RGN_OR = 2;
        public const int RGN_XOR = 3;
        public const int RGN_DIFF = 4;
        public const int RGN_COPY = 5;

        /// <summary>
        /// Flag passed to DrawIconEx when the window icon is drawn in OnWmNcPaint.
        /// </summary>
        private const int DI_NORMAL = 0x0003;

        /// <summary>
        /// Flag values for GetDCEx, combined in GetDC to get a DC that covers the whole window
        /// rather than only the client area.
        /// </summary>
        public class DCX {
            public const int DCX_WINDOW = 0x00000001;
            public const int DCX_CACHE = 0x00000002;
            public const int DCX_NORESETATTRS = 0x00000004;
            public const int DCX_CLIPCHILDREN = 0x00000008;
            public const int DCX_CLIPSIBLINGS = 0x00000010;
            public const int DCX_PARENTCLIP = 0x00000020;
            public const int DCX_EXCLUDERGN = 0x00000040;
            public const int DCX_INTERSECTRGN = 0x00000080;
            public const int DCX_EXCLUDEUPDATE = 0x00000100;
            public const int DCX_INTERSECTUPDATE = 0x00000200;
            public const int DCX_LOCKWINDOWUPDATE = 0x00000400;
            public const int DCX_VALIDATE = 0x00200000;
        }
        #endregion

        #region 字段

        /// <summary>
        /// 是否已托管资源
        /// </summary>
        private bool _disposed = false;

        /// <summary>
        /// Set only by the Form overload of the constructor; when null, OnWmGetMinmaxinfo ignores
        /// MinimumSize and MaximumSize and finds the monitor from the window rectangle.
        /// </summary>
        private Form _form;

        /// <summary>
        /// 窗体样式配置信息
        /// </summary>
        private IFormInfo _formInfo;

        #endregion

        #region 构造函数

        /// <summary>
        /// 初始化FormNativeWidow类的新实例。
        /// </summary>
        /// <param name="form">要截获的窗体。</param>
        /// <param name="formInfo">窗体样式配置信息。</param>
        internal FormNativeWidow(Form form, IFormInfo formInfo)
            : this(form.Handle, formInfo)
        {
            // Stored after the chained constructor has subclassed the handle; reading form.Handle
            // there creates the window handle if it does not exist yet.
            _form = form;
        }

        /// <summary>
        /// 初始化FormNativeWidow类的新实例。
        /// </summary>
        /// <param name="hWnd">要截获的窗口句柄。</param>
        /// <param name="formInfo">窗体样式配置信息。</param>
        internal FormNativeWidow(IntPtr hWnd, IFormInfo formInfo)
        {
            _formInfo = formInfo;

            // AssignHandle replaces the window procedure, so from here every message for hWnd
            // passes through WndProc.
            AssignHandle(hWnd);
        }

        #endregion

        #region 析构函数

        /// <summary>
        /// The finalizer path only marks the instance disposed; references and the subclassed
        /// handle are released only through Dispose().
        /// </summary>
        ~FormNativeWidow()
        {
            Dispose(false);
        }

        #endregion

        #region 方法

        /// <summary>
        /// 释放由FormNativeWidow占用的资源。
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            // Repeated calls are ignored once _disposed is set; ChangeFrame and the Invalidate
            // overloads also check this flag and do nothing afterwards.
            if (!_disposed)
            {
                if (disposing)
                {
                    _form = null;
                    _formInfo = null;

                    // ReleaseHandle restores the window's original procedure, so the custom frame
                    // handlers stop running.
                    ReleaseHandle();
                }

                _disposed = true;
            }
        }

        #endregion

        #region IDisposable 成员

        /// <summary>
        /// 释放由FormNativeWidow占用的资源。
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        #endregion

        #region 消息处理程序

        /// <summary>
        /// 处理Windows消息的主要入口点。
        /// </summary>
        /// <param name="m">要截获的Windows Message。</param>
        protected override void WndProc(ref Message m)
        {
            // Messages without a case go straight to the default procedure; each handler decides
            // itself whether base.WndProc runs, and OnWmNcPaint never calls it, so the default
            // frame is not drawn.
            switch (m.Msg)
            {
                case NativeConstants.WM_NCCALCSIZE:
                    OnWmNcCalcSize(ref m);
                    break;
                case NativeConstants.WM_SIZE:
                    OnWmSize(ref m);
                    break;
                case NativeConstants.WM_NCHITTEST:
                    OnWmNcHittest(ref m);
                    break;
                case NativeConstants.WM_NCACTIVATE:
                    OnWmNcActivate(ref m);
                    break;
                case NativeConstants.WM_ACTIVATE:
                    OnWmActivate(ref m);
                    break;
                case NativeConstants.WM_GETMINMAXINFO:
                    OnWmGetMinmaxinfo(ref m);
                    break;
                case NativeConstants.WM_NCPAINT:
                    OnWmNcPaint(ref m);
                    break;
                case NativeConstants.WM_SETCURSOR:
                    base.WndProc(ref m);
                    // The low word of lParam carries the hit-test code, so the frame is repainted
                    // whenever the cursor is set over the caption.
                    if (Helper.LOWORD(m.LParam) == (int)HitTest.HTCAPTION)
                    {
                        Invalidate();
                    }
                    break;
                case NativeConstants.WM_NCMOUSEMOVE:
                    base.WndProc(ref m);
                    // Any mouse movement over the non-client area repaints the frame.
                    Invalidate();
                    break;
                case NativeConstants.WM_SYSCOMMAND:
                    OnWmSysCommand(ref m);
                    break;
                // These two message ids are consumed here without reaching the default procedure
                // or any handler.
                case 0x00AE:
                case 0x00AF:
                    break;
                default:
                    base.WndProc(ref m);
                    break;
            }
        }

        #endregion

        #region 公开方法
        /// <summary>
        /// 更新窗体边框位置和大小
        /// </summary>
        internal void ChangeFrame()
        {
            // Does nothing after Dispose or before a handle exists.
            if (!_disposed && Handle != IntPtr.Zero)
            {
                // 确定窗口可视时才变更非用户区域
                if (NativeMethods.IsWindowVisible(Handle))
                {
                    // SWP_FRAMECHANGED with no move, size or z-order change makes Windows send
                    // WM_NCCALCSIZE again, so new CaptionHeight or BorderWidth values reshape the
                    // client area without moving the window.
                    NativeMethods.SetWindowPos(Handle, IntPtr.Zero, 0, 0, 0, 0, (uint)(SetWindowPosFlags.SWP_FRAMECHANGED | SetWindowPosFlags.SWP_NOSIZE | SetWindowPosFlags.SWP_NOMOVE | SetWindowPosFlags.SWP_NOZORDER | SetWindowPosFlags.SWP_NOOWNERZORDER | SetWindowPosFlags.SWP_NOACTIVATE));
                }
            }
        }

        /// <summary>
        /// 重绘窗体边框
        /// </summary>
        internal void Invalidate()
        {
            Invalidate(false);
        }

        /// <summary>
        /// 重绘窗体边框
        /// </summary>
        internal void Invalidate(bool changeFrame)
        {
            if (!_disposed && Handle != IntPtr.Zero)
            {
                // 确定窗口可视时才刷新
                if (NativeMethods.IsWindowVisible(Handle))
                {
                    // Passing true first recalculates the frame as ChangeFrame does, then repaints
                    // it.
                    if (changeFrame)
                    {
                        NativeMethods.SetWindowPos(Handle, IntPtr.Zero, 0, 0, 0, 0, (uint)(SetWindowPosFlags.SWP_FRAMECHANGED | SetWindowPosFlags.SWP_NOSIZE | SetWindowPosFlags.SWP_NOMOVE | SetWindowPosFlags.SWP_NOZORDER | SetWindowPosFlags.SWP_NOOWNERZORDER | SetWindowPosFlags.SWP_NOACTIVATE));
                    }
                    // RDW_FRAME includes the non-client area and RDW_UPDATENOW paints before
                    // returning, so the WM_NCPAINT handler runs synchronously inside this call.
                    NativeMethods.RedrawWindow(Handle, IntPtr.Zero, IntPtr.Zero, (uint)(RDW.RDW_FRAME | RDW.RDW_INVALIDATE | RDW.RDW_UPDATENOW | RDW.RDW_ERASE));
                }
            }
        }

        /// <summary>
        /// Repaints only the given rectangle, frame included, without erasing the background first.
        /// </summary>
        internal void Invalidate(Rectangle rect)
        {
            if (!_disposed && Handle != IntPtr.Zero)
            {
                // 确定窗口可视时才刷新
                if (NativeMethods.IsWindowVisible(Handle))
                {
                    RECT r = RECT.FromRectangle(rect);
                    NativeMethods.RedrawWindow(Handle, ref r, IntPtr.Zero, (uint)(RDW.RDW_INVALIDATE | RDW.RDW_NOERASE | RDW.RDW_FRAME | RDW.RDW_UPDATENOW));
                }
            }
        }

        /// <summary>
        /// 设置窗体区域
        /// </summary>
        internal void SetRegion()
        {
            try
            {
                // Rebuilds the window region from the configured corner radius and style; any
                // exception is caught and discarded so resizing continues.
                RegionHelper.CreateRegion(Handle, _formInfo.Radius, _formInfo.RoundStyle, true);
            }
            catch
            {
            }
        }

        #endregion

        #region 非用户区域消息处理
        /// <summary>
        /// 处理窗体区域计算
        /// </summary>
        /// <param name="m">Windows 消息</param>
        private void OnWmNcCalcSize(ref Message m)
        {
            try
            {
                int captionHeight = _formInfo.CaptionHeight;
                int borderWidth = _formInfo.BorderWidth;

                int windowsCaptionHeight = SystemInformation.CaptionHeight;
                Size frameBorderSize = SystemInformation.FrameBorderSize;

                // A non-zero wParam means lParam points to NCCALCSIZE_PARAMS whose first rectangle
                // is the proposed window rectangle to be turned into the client rectangle; zero
                // means lParam points to a single RECT.
                if (m.WParam != IntPtr.Zero)
                {
                    NCCALCSIZE_PARAMS param = (NCCALCSIZE_PARAMS)m.GetLParam(typeof(NCCALCSIZE_PARAMS));

                    if (NativeMethods.IsZoomed(m.HWnd))
                    {
                        // maximized with alt text bar
                        param.rgrc0.Top = param.rgrc0.Top + (_formInfo.CaptionHeight - windowsCaptionHeight);
                        param.rgrc1 = param.rgrc0;
                    }
                    else
                    {
                        // default client size calculations
                        param.rgrc0.Left = param.rgrc0.Left + (borderWidth - frameBorderSize.Width);
                        param.rgrc0.Right = param.rgrc0.Right - (borderWidth - frameBorderSize.Width);
                        param.rgrc0.Top = param.rgrc0.Top + (captionHeight + borderWidth - (windowsCaptionHeight + frameBorderSize.Height));
                        param.rgrc0.Bottom = param.rgrc0.Bottom - (borderWidth - frameBorderSize.Height);

                        param.rgrc1 = param.rgrc0;
                    }

                    // Writes the adjusted structure back into the system's buffer; the changes
                    // take effect only through this copy.
                    Marshal.StructureToPtr(param, m.LParam, true);

                    // applies new rectangle
                    m.Result = (IntPtr)0x0400;
                }
                else
                {
                    RECT prc = (RECT)m.GetLParam(typeof(RECT));

                    // default client size calculations
                    prc.Left = prc.Left + (borderWidth - frameBorderSize.Width);
                    prc.Right = prc.Right - (borderWidth - frameBorderSize.Width);
                    prc.Top = prc.Top + (captionHeight + borderWidth - (windowsCaptionHeight + frameBorderSize.Height));
                    prc.Bottom = prc.Bottom - (borderWidth - frameBorderSize.Height);

                    Marshal.StructureToPtr(prc, m.LParam, true);

                    // applies new rectangle
                    m.Result = Result.FALSE;
                }
            }
            catch
            {
            }
            finally
            {
                // Runs whether or not the adjustment threw, so the default procedure always
                // processes the rectangle, adjusted or not.
                base.WndProc(ref m);
            }
        }

        private void OnWmSize(ref Message m)
        {
            base.WndProc(ref m);
            // A size change rebuilds the region so the rounded corners follow the new bounds.
            SetRegion();
        }

        private void OnWmNcHittest(ref Message m)
        {
            base.WndProc(ref m);
            int hitTest = m.Result.ToInt32();

            // Minimize, maximize, close and system-menu areas are reported as caption, so the
            // system treats presses there like presses on the caption.
            if (hitTest == (int)HitTest.HTMINBUTTON || hitTest == (int)HitTest.HTMAXBUTTON || hitTest == (int)HitTest.HTCLOSE || hitTest == (int)HitTest.HTSYSMENU)
            {
                m.Result = (IntPtr)HitTest.HTCAPTION;
            }
        }

        private void OnWmNcActivate(ref Message m)
        {
            base.WndProc(ref m);
            // Repaints the frame after the default activation handling.
            Invalidate();
        }

        private void OnWmActivate(ref Message m)
        {
            base.WndProc(ref m);
            Helper.LOWORD(m.WParam);
            Invalidate();
        }

        private void OnWmSysCommand(ref Message m)
        {
            // The low four bits of the command id are masked off before comparing with SC_MOVE.
            if ((m.WParam.ToInt32() & 0xfff0) == (int)SystemCommands.SC_MOVE)
            {
                // PostMessage queues a WM_NCLBUTTONUP with the same wParam and lParam, delivered
                // after this message returns; the frame is repainted before the default procedure
                // performs the move.
                NativeMethods.PostMessage(m.HWnd, NativeConstants.WM_NCLBUTTONUP, m.WParam, m.LParam);
                Invalidate();
            }
            base.WndProc(ref m);
        }

        private void OnWmGetMinmaxinfo(ref Message m)
        {
            try
            {

                // Starts from the values the system supplied; only fields assigned below change
                // before the structure is written back.
                MINMAXINFO minmax = (MINMAXINFO)Marshal.PtrToStructure(m.LParam, typeof(MINMAXINFO));

                // A non-empty Form.MaximumSize takes precedence and leaves maxPosition and maxSize
                // at the system's values.
                if (_form != null && _form.MaximumSize != Size.Empty)
                {
                    minmax.maxTrackSize = _form.MaximumSize;
                }
                else
                {

                    Rectangle workingArea;
                    Rectangle screenBounds;

                    // With a Form the monitor is taken from the form; without one it is found from
                    // the current window rectangle.
                    if (_form != null)
                    {
                        workingArea = Screen.GetWorkingArea(_form);
                        screenBounds = Screen.GetBounds(_form);
                    }
                    else
                    {
                        RECT prc = new RECT();
                        NativeMethods.GetWindowRect(m.HWnd, ref prc);
                        workingArea = Screen.GetWorkingArea(prc.Rect);
                        screenBounds = Screen.GetBounds(prc.Rect);
                    }

                    // The maximized bounds extend BorderWidth past each edge of the working area,
                    // relative to the monitor origin. Example: working area (0,0,1920,1040) on a
                    // monitor at (0,0) with BorderWidth 4 gives maxPosition (-4,-4) and maxSize
                    // 1928x1048, so the border lies outside the working area.
                    minmax.maxPosition = new Point(workingArea.X - screenBounds.X - _formInfo.BorderWidth, workingArea.Y - screenBounds.Y - _formInfo.BorderWidth);
                    minmax.maxTrackSize = new Size(workingArea.Width + _formInfo.BorderWidth * 2, workingArea.Height + _formInfo.BorderWidth * 2);
                    minmax.maxSize = minmax.maxTrackSize;
                }

                if (_form != null && _form.MinimumSize != Size.Empty)
                {
                    minmax.minTrackSize = _form.MinimumSize;
                }
                else
                {
                    // Without Form.MinimumSize the width fits the caption boxes, both borders, a
                    // small icon and 20 more pixels, and the height fits caption, both borders and
                    // 2 pixels. Example: CaptionHeight 30 and BorderWidth 4 give a minimum height
                    // of 40.
                    Size closeBoxSize = _formInfo.CloseBoxSize;
                    minmax.minTrackSize = new Size(
                        closeBoxSize.Width + _formInfo.MinimizeBoxSize.Width + _formInfo.MaximizeBoxSize.Width + _formInfo.HelpBoxSize.Width + _formInfo.BorderWidth * 2 + SystemInformation.SmallIconSize.Width + 20,
                        _formInfo.CaptionHeight + _formInfo.BorderWidth * 2 + 2);
                }

                // A zero result reports the message handled; the default procedure runs only when
                // an exception occurs above.
                Marshal.StructureToPtr(minmax, m.LParam, true);
                m.Result = IntPtr.Zero;
            }
            catch
            {
                base.WndProc(ref m);
            }
        }

        private void OnWmNcPaint(ref Message m)
        {
            // The DC covers the whole window and, when wParam carries an update region, is limited
            // to it.
            IntPtr hDC = GetDC(m.HWnd, m);

            if (hDC != IntPtr.Zero)
            {
                try
                {

                    // A maximized window uses the system frame size as its border; otherwise
                    // BorderWidth is used on every side.
                    Size borderSize = NativeMethods.IsZoomed(m.HWnd) ? SystemInformation.FrameBorderSize : new Size(_formInfo.BorderWidth, _formInfo.BorderWidth);

                    RECT rect = new RECT();

                    NativeMethods.GetWindowRect(m.HWnd, ref rect);
                    Size rectSize = rect.Size;

                    // clip is the client area in window coordinates. Example: an 800x600 window
                    // with border 4 and CaptionHeight 30 gives (4, 34, 792, 562).
                    Rectangle clip = new Rectangle(borderSize.Width, _formInfo.CaptionHeight + borderSize.Height, rect.Size.Width - borderSize.Width * 2, rect.Size.Height - (_formInfo.CaptionHeight + borderSize.Height * 2));

                    // The frame is composed in an off-screen DC of the full window size and copied
                    // to the window in one step.
                    using (ImageDc dc = new ImageDc(rectSize.Width, rectSize.Height))
                    {
                        using (Graphics g = Graphics.FromHdc(dc.Hdc))
                        {
                            g.FillRectangle(Brushes.Red, new Rectangle(Point.Empty, rectSize));
                        }

                        IntPtr hIcon = GetIcon();

                        if (hIcon != IntPtr.Zero)
                        {
                            // The icon is drawn at 16x16, one border width from the left and 4
                            // pixels below the top border.
                            NativeMethods.DrawIconEx(dc.Hdc, borderSize.Width, borderSize.Height + 4, hIcon, 16, 16, 0, IntPtr.Zero, DI_NORMAL);
                        }

                        // Excluding the client rectangle keeps the following copy from painting
                        // over the client area.
                        NativeMethods.ExcludeClipRect(hDC, clip.Left, clip.Top, clip.Right, clip.Bottom);

                        NativeMethods.BitBlt(hDC, 0, 0, rectSize.Width, rectSize.Height, dc.Hdc, 0, 0, 13369376);
                    }
                }
                finally
                {
                    // Runs even if painting throws, so the DC from GetDC is always released.
                    NativeMethods.ReleaseDC(m.HWnd, hDC);
                }
            }
        }

        /// <summary>
        /// Fills rect through a double buffer on hDC; empty or negative sizes are skipped.
        /// </summary>
        private void DrawNc(IntPtr hDC, Rectangle bounds, Rectangle rect)
        {
            if (rect.Width > 0 && rect.Height > 0)
            {
                using (BufferedGraphics buffer = BufferedGraphicsManager.Current.Allocate(hDC, rect))
                {
                    Graphics context = buffer.Graphics;
                    context.FillRectangle(Brushes.Red, rect);
                    buffer.Render();
                }
            }
        }
        #endregion

        private IntPtr GetIcon()
        {
            // Asks the window for its icon first and falls back to the icon registered with the
            // window class when that returns zero.
            IntPtr hIcon = (IntPtr)NativeMethods.SendMessage(Handle, NativeConstants.WM_GETICON, 0, 0);

            if (hIcon == IntPtr.Zero)
            {
                hIcon = NativeMethods.GetClassLongPtr(Handle, NativeConstants.GCL_HICON);
            }
            return hIcon;
        }

        #region 辅助------
        /// <summary>
        /// For WM_NCPAINT the DC comes from GetDCEx; any other message gets a plain whole-window DC
        /// from GetWindowDC. The caller releases the returned DC.
        /// </summary>
        public static IntPtr GetDC(IntPtr handle, Message msg)
        {
            if (msg.Msg == NativeConstants.WM_NCPAINT)
            {
                int flags = DCX.DCX_WINDOW | DCX.DCX_CACHE | DCX.DCX_CLIPSIBLINGS | DCX.DCX_VALIDATE;

                IntPtr hrgn = IntPtr.Zero;

                // Any wParam other than 1 is treated as a region handle: it is copied into a fresh
                // region and DCX_INTERSECTRGN limits drawing to that region.
                if (msg.WParam.ToInt32() != 1)
                {
                    flags |= DCX.DCX_INTERSECTRGN;
                    hrgn = NativeMethods.CreateRectRgn(0, 0, 1, 1);
                    NativeMethods.CombineRgn(hrgn, msg.WParam, IntPtr.Zero, RGN_COPY);
                }

                return NativeMethods.GetDCEx(handle, hrgn, flags);
            }
            return NativeMethods.GetWindowDC(handle);
        }
        #endregion
    }
}
