using System;
using System.Windows.Forms;

namespace Zalteno.Controls.Win32
{
    /// <summary>
    /// 消息参数的拆分及鼠标状态等辅助函数。
    /// </summary>
    internal static class Helper
    {
        #region 公共函数

        /// <summary>
        /// 取低 16 位（无符号）。
        /// </summary>
        public static int LOWORD(IntPtr value)
        {
            // ToInt64 avoids the overflow ToInt32 raises for large 64-bit values; 0x00C80064 gives
            // 100 here and 200 from HIWORD.
            return (int)(value.ToInt64() & 0xFFFF);
        }

        /// <summary>
        /// 取 16 到 31 位（无符号）。
        /// </summary>
        public static int HIWORD(IntPtr value)
        {
            return (int)((value.ToInt64() >> 16) & 0xFFFF);
        }

        /// <summary>
        /// 取低 16 位（有符号），如 WM_NCHITTEST 的屏幕 X 坐标。
        /// </summary>
        public static int SignedLOWORD(int value)
        {
            // The cast to short keeps negative coordinates from monitors left of or above the
            // primary: 0xFFF6 gives -10.
            return (short)(value & 0xFFFF);
        }

        /// <summary>
        /// 取高 16 位（有符号），如 WM_NCHITTEST 的屏幕 Y 坐标。
        /// </summary>
        public static int SignedHIWORD(int value)
        {
            return (short)((value >> 16) & 0xFFFF);
        }

        /// <summary>
        /// 鼠标左键（逻辑左键）当前是否按下。
        /// </summary>
        public static bool LeftKeyPressed()
        {
            return (Control.MouseButtons & MouseButtons.Left) == MouseButtons.Left;
        }

        /// <summary>
        /// 交换两个整数。
        /// </summary>
        public static void Swap(ref int a, ref int b)
        {
            int temp = a;
            a = b;
            b = temp;
        }

        #endregion
    }
}
