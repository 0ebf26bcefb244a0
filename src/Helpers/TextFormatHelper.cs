/*
 * Static helpers that turn alignment values into TextRenderer flags or a GDI+ StringFormat, all
 * producing end-ellipsis output. The flag methods start from a base set and OR in the horizontal
 * and vertical bits that match the requested alignment.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Zalteno.Controls
{
    /// <summary>
    /// TextFormatHelper.
    /// </summary>
	public class TextFormatHelper
	{
		#region TextFormatFlags 文本输出格式

		/// <summary>
		/// 计算区域内居中绘制的文本输出格式
		/// </summary>
		/// <param name="textAlign">拉伸方向</param>
		/// <returns>适应StringFormat类名的文本格式位掩码</returns>
		public static TextFormatFlags GetTextFormat(StringAlignment textAlign)
		{
			// Vertical centring and single-line output are always included; only the horizontal
			// bit varies.
			TextFormatFlags textFormatFlags =
				TextFormatFlags.EndEllipsis
				| TextFormatFlags.SingleLine
				| TextFormatFlags.VerticalCenter;

			switch (textAlign)
			{
				case StringAlignment.Near:
					// TextFormatFlags.Default is zero, so Near leaves the text left-aligned; a
					// value outside the three cases gets the same result.
					textFormatFlags |= TextFormatFlags.Default;
					break;

				case StringAlignment.Center:
					textFormatFlags |= TextFormatFlags.HorizontalCenter;
					break;

				case StringAlignment.Far:
					textFormatFlags |= TextFormatFlags.Right;
					break;
			}

			return textFormatFlags;
		}


		/// <summary>
		/// 计算区域内绘制的文本输出格式
		/// </summary>
		/// <param name="alignment">文本对齐方式</param>
		/// <param name="rightToleft">方向是否从右向左</param>
		/// <returns>适应StringFormat类名的文本格式位掩码</returns>
		/// <remarks>其中VerticalCenter不能用MiddleCenter代替</remarks>
		public static TextFormatFlags GetTextFormat(ContentAlignment alignment, bool rightToleft)
		{
			// No vertical bit is set here: Top and Left are zero in TextFormatFlags, so the Top
			// cases add only a horizontal bit and TopLeft adds nothing.
			TextFormatFlags textFormatFlags =
				TextFormatFlags.EndEllipsis
				| TextFormatFlags.SingleLine;

			if (rightToleft)
			{
				// RightToLeft is set before the alignment bits and is kept for every alignment.
				textFormatFlags |= TextFormatFlags.RightToLeft;
			}

			switch (alignment)
			{
				case ContentAlignment.BottomCenter:
					textFormatFlags |= TextFormatFlags.Bottom
						| TextFormatFlags.HorizontalCenter;
					break;

				case ContentAlignment.BottomLeft:
					textFormatFlags |= TextFormatFlags.Bottom;
					break;

				case ContentAlignment.BottomRight:
					textFormatFlags |= TextFormatFlags.Bottom | TextFormatFlags.Right;
					break;

				case ContentAlignment.MiddleCenter:
					textFormatFlags |= TextFormatFlags.HorizontalCenter
						| TextFormatFlags.VerticalCenter;
					break;

				case ContentAlignment.MiddleLeft:
					textFormatFlags |= TextFormatFlags.VerticalCenter;
					break;

				case ContentAlignment.MiddleRight:
					textFormatFlags |= TextFormatFlags.Right
						| TextFormatFlags.VerticalCenter;
					break;

				case ContentAlignment.TopCenter:
					textFormatFlags |= TextFormatFlags.HorizontalCenter;
					break;

				case ContentAlignment.TopLeft:
					textFormatFlags |= TextFormatFlags.Default;
					break;

				case ContentAlignment.TopRight:
					textFormatFlags |= TextFormatFlags.Right;
					break;
			}

			return textFormatFlags;
		}

		#endregion


		#region StringFormat 文本布局格式

		/// <summary>
		/// 获取需要绘制字符串的 System.Drawing.StringFormat 对象
		/// 该实例文本按指定方式水平对齐，垂直居中对齐，溢出使用...
		/// </summary>
		/// <returns>StringFormat 当自定义文本时建议使用Graphic.MeasureString获取矩形区</returns>
		public static StringFormat GetStringFormat(StringAlignment textAlign)
		{
			// A new StringFormat is created on each call, and the caller owns and disposes it.
			// LineLimit hides a partly visible last line, and EllipsisCharacter trims any
			// overflow.
			StringFormat sf = new StringFormat();
			sf.FormatFlags |= StringFormatFlags.LineLimit;
			sf.Alignment = textAlign;
			sf.LineAlignment = StringAlignment.Center;
			sf.Trimming = StringTrimming.EllipsisCharacter;

			return sf;
		}

		#endregion
	}
}
