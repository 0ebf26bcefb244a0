/*
 * Sets up the skinned form as a fixed dialog: 26-pixel caption, hidden size grip, no resizing.
 */
using System.Windows.Forms;

namespace Zalteno.Controls
{
    public class DialogSkinForm : SkinForm
    {
        public DialogSkinForm()
        {
            CaptionHeight = 26;
            SizeGripStyle = SizeGripStyle.Hide;
            CanResize = false;
        }
    }
}
