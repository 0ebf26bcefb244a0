namespace Zalteno.Controls.Drawing
{
    /// <summary>
    /// 文本输出策略。
    /// </summary>
    public interface ITextStrategy
    {
    }
}
