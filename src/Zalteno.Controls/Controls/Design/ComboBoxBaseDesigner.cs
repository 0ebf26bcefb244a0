using System.Windows.Forms.Design;

namespace Zalteno.Controls.Controls.Design
{
    /// <summary>
    /// 下拉框的设计器：像 ComboBox 一样只能调整宽度。
    /// </summary>
    internal class ComboBoxBaseDesigner : ControlDesigner
    {
        public override SelectionRules SelectionRules
        {
            get { return base.SelectionRules & ~(SelectionRules.TopSizeable | SelectionRules.BottomSizeable); }
        }
    }
}
