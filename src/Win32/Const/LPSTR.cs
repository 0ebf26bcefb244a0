/*
 * Holds the text-callback sentinel LPSTR_TEXTCALLBACK, the pointer value -1.
 */
namespace Zalteno.Controls.Win32.Const
{
    using System;

    internal class LPSTR
    {
        public static readonly IntPtr LPSTR_TEXTCALLBACK = new IntPtr(-1);

        public LPSTR()
        {            
        }
    }
}
