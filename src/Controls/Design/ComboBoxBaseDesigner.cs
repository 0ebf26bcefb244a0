using System.Windows.Forms.Design;

namespace Zalteno.Controls.Controls.Design
{
    /// <summary>
    /// 下拉框的设计器。
    /// </summary>
    internal class ComboBoxBaseDesigner : ControlDesigner
    {
    }
}
