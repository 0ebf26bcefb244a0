namespace Zalteno.Controls
{
    /// <summary>
    /// FormWndlessBoxButton 非窗口标题栏控制按钮。
    /// <para>FormWndlessBoxButton Non-window caption box button.</para>
    /// </summary>
    public class FormWndlessBoxButton : FormWndlessButton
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
