/*
 * Describes the sizes a custom-drawn form frame is laid out from: corner style and radius, caption
 * height, border width, and the size of each caption button.
 */
using System.Drawing;

namespace Zalteno.Controls
{
    /// <summary>
    /// 窗体非客户区的布局信息。
    /// </summary>
    internal interface IFormInfo
    {
        RoundStyle RoundStyle { get; }

        int Radius { get; }

        int CaptionHeight { get; }

        int BorderWidth { get; }

        Size CloseBoxSize { get; }

        Size MinimizeBoxSize { get; }

        Size MaximizeBoxSize { get; }

        Size HelpBoxSize { get; }
    }
}
