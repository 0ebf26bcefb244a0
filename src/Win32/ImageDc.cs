/*
 * An off-screen GDI device context with a width × height bitmap selected into it, for drawing
 * before copying to a window. Dispose frees both.
 */
using System;

namespace Zalteno.Controls.Win32
{
    /// <summary>
    /// 内存 DC：选入了一张 width × height 的兼容位图，用于双缓冲绘制后 BitBlt 到窗体。
    /// </summary>
    internal class ImageDc : IDisposable
    {
        #region 构造函数

        public ImageDc(int width, int height)
        {
            _hdc = NativeMethods.CreateCompatibleDC(IntPtr.Zero);
            IntPtr screenDc = NativeMethods.GetDC(IntPtr.Zero);
            // The bitmap is made compatible with the screen DC because a new memory DC holds only
            // a 1×1 monochrome bitmap.
            _hBitmap = NativeMethods.CreateCompatibleBitmap(screenDc, width, height);
            NativeMethods.ReleaseDC(IntPtr.Zero, screenDc);
            _oldBitmap = NativeMethods.SelectObject(_hdc, _hBitmap);
        }

        #endregion


        #region 公共属性

        public IntPtr Hdc
        {
            get { return _hdc; }
        }

        #endregion


        #region 公共函数

        public void Dispose()
        {
            if (_hdc == IntPtr.Zero)
            {
                return;
            }
            // The original bitmap is selected back first, because a bitmap still selected into a
            // DC cannot be deleted. Clearing _hdc turns a second Dispose into a no-op.
            NativeMethods.SelectObject(_hdc, _oldBitmap);
            NativeMethods.DeleteObject(_hBitmap);
            NativeMethods.DeleteDC(_hdc);
            _hdc = IntPtr.Zero;
        }

        #endregion


        private IntPtr _hdc;
        private IntPtr _hBitmap;
        private IntPtr _oldBitmap;
    }
}
