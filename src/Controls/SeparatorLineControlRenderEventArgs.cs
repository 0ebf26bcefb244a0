/*
 * Carries a SeparatorLineControl together with the Graphics and clip rectangle of PaintEventArgs.
 * A drawing routine thus gets the control being painted along with the surface. The control is
 * fixed at construction and read-only.
 */
namespace Zalteno.Controls
{
    using System.Drawing;
    using System.Windows.Forms;

    public class SeparatorLineControlRenderEventArgs : PaintEventArgs
    {
        private SeparatorLineControl _separatorLineControl;

        public SeparatorLineControlRenderEventArgs(SeparatorLineControl separatorLineControl,
            Graphics graphics, Rectangle clipRect)
            : base(graphics, clipRect)
        {
            _separatorLineControl = separatorLineControl;
        }

        public SeparatorLineControl SeparatorLineControl
        {
            get
            {
                return _separatorLineControl;
            }
        }
    }
}
