namespace Zalteno.Controls
{
    /// <summary>
    /// 控件的状态。
    /// </summary>
    public enum ControlState
    {
        Normal = 0,
        Hover,
        Pressed,
        /// <summary>
        /// Highlight equals Hover and Selectd equals Pressed, so one switch cannot list both names
        /// of a pair as separate cases.
        /// </summary>
        Highlight = Hover,
        /// <summary>
        /// ListItem 选中时的状态，绘制同 Pressed。
        /// </summary>
        Selectd = Pressed
    }
}
