/*
 * Sequential mirror of the native structure that BeginPaint fills and EndPaint takes back; the
 * reserved tail marshals as an inline block of exactly 32 bytes.
 */
using System;
using System.Runtime.InteropServices;

namespace Zalteno.Controls.Win32.Struct
{
    /// <summary>
    /// BeginPaint / EndPaint 的绘制信息。
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct PAINTSTRUCT
    {
        public IntPtr hdc;
        public int fErase;
        public RECT rcPaint;
        public int fRestore;
        public int fIncUpdate;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
        public byte[] rgbReserved;
    }
}
