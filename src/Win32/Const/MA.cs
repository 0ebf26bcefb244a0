/*
 * Win32 return codes for WM_MOUSEACTIVATE: activate or not, and optionally discard the mouse
 * message.
 */
namespace Zalteno.Controls.Win32.Const
{
    internal sealed class MA
    {
        public const int MA_ACTIVATE = 1;
        public const int MA_ACTIVATEANDEAT = 2;
        public const int MA_NOACTIVATE = 3;
        public const int MA_NOACTIVATEANDEAT = 4;
    }
}
