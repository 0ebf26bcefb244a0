namespace Zalteno.Controls
{
    /// <summary>
    /// 皮肤样式。
    /// </summary>
    public enum SkinStyle
    {
    }
}
