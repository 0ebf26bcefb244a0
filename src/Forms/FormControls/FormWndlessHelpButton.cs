namespace Zalteno.Controls
{
    /// <summary>
    /// FormWndlessHelpButton 非窗口帮助按钮。
    /// <para>FormWndlessHelpButton Non-window help button.</para>
    /// </summary>
    public class FormWndlessHelpButton : FormWndlessLabel
    {
        #region Public Properties

        /// <summary>
        /// 按钮的样式。
        /// <para>Box style.</para>
        /// </summary>
        public ControlBoxStyle BoxStyle { get; set; }

        /// <summary>
        /// 按钮在按钮组中的位置。
        /// <para>Position of the box in the box group.</para>
        /// </summary>
        public BoxOrder BoxOrder { get; set; }

        #endregion Public Properties
    }
}
