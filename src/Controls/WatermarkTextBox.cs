/*
 * A text box with a fixed single-line border that, after the system has painted it, draws a grey
 * placeholder when it is empty and unfocused and paints its own border through the shared
 * renderer. Painting is hooked in WndProc rather than OnPaint: the base handles WM_PAINT first,
 * then the tip and the border are drawn over the result. Property setters and focus changes call
 * Invalidate so that a fresh WM_PAINT redraws both layers. The back colour follows Enabled and
 * ReadOnly, and an optional ToolTip supplied by the owner shows TipText while the mouse is over
 * the control.
 */
#region Using Directives

using System;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using System.ComponentModel;
using System.Drawing.Design;
using Zalteno.Controls.StringTable;

#endregion

namespace Zalteno.Controls
{
	/// <summary>
	/// 这是一个不支持透明控件背景的文本输入框
	/// </summary>
	/// <remarks>
	/// 支持不可用时仍然显示文本选项。
	/// 如果文本输入支持提示信息，可用鼠标滑过事件
	/// </remarks>
	[ToolboxBitmap(typeof(TextBox))]
	[Description("TextBox扩展控件，更换边框颜色和设置提示信息。")]
	public class WatermarkTextBox : TextBox
	{
		/// <summary>
		/// 重绘消息
		/// </summary>
		private const int WM_PAINT = 0x000F;

		/// <summary>
		/// 文本框为空时显示的提示文本
		/// </summary>
		private string _emptyTip = string.Empty;

		/// <summary>
		/// 空文本提示的文本颜色
		/// </summary>
		private Color _emptyTipColor = Color.DarkGray;

		/// <summary>
		/// 鼠标停留在此控件时显示的文本
		/// </summary>
		private string _tipText;

		/// <summary>
		/// 鼠标停留在此控件并且_tipText有值时，显示信息
		/// </summary>
		private ToolTip _toolTip;

		/// <summary>
		/// 构造函数
		/// </summary>
		public WatermarkTextBox()
		{
			// Init runs before a designer sets any property, so BorderStyle is FixedSingle and the
			// back colour matches Enabled and ReadOnly from the start.
			Init();
		}


		/// <summary>
		/// 空文本提示信息
		/// </summary>
		[DefaultValue("")]
		public string EmptyTextTip
		{
			set
			{
				_emptyTip = value;
				// Invalidating forces a WM_PAINT, which is where the tip is drawn; without it the
				// new tip would only appear at the next unrelated repaint.
				Invalidate();
			}
			get
			{
				return _emptyTip;
			}
		}

		/// <summary>
		/// 获取或设置 WatermarkTextBox 控件的空文本提示的文本颜色
		/// </summary>
		[DefaultValue(typeof(Color), "DarkGray")]
		public Color EmptyTextTipColor
		{
			set
			{
				_emptyTipColor = value;
				Invalidate();
			}
			get
			{
				return _emptyTipColor;
			}
		}

		/// <summary>
		/// 鼠标滑过该控件时提示文本信息
		/// </summary>
		[DefaultValue("")]
		public string TipText
		{
			// Takes effect on the next mouse enter; a tooltip that is already showing keeps its
			// old text.
			set
			{
				_tipText = value;
			}
			get
			{
				return _tipText;
			}
		}


		/// <summary>
		/// 设置在此控件上显示工具提示时将出现在其旁边的 System.Windows.Forms.ToolTip。
		/// </summary>
		public ToolTip ToolTip
		{
			// Write-only and may stay null, in which case the mouse enter and leave handlers do
			// nothing; ToolTip.SetToolTip stores text per control, so one ToolTip can serve
			// several controls.
			set
			{
				_toolTip = value;
			}
		}

		/// <summary>
		/// DrawBorder hands the actual border drawing to this shared renderer.
		/// </summary>
		protected RendererBase Renderer
		{
			get
			{
				return RendererManager.Renderer;
			}
		}

		/// <summary>
		/// 设置该控件的背景颜色
		/// </summary>
		protected override void OnEnabledChanged(EventArgs e)
		{
			// The colour is updated before the base raises EnabledChanged, so handlers already see
			// the new BackColor.
			SetBackColor();
			base.OnEnabledChanged(e);
		}

		/// <summary>
		/// 当获取焦点时重画边框
		/// </summary>
		protected override void OnGotFocus(EventArgs e)
		{
			base.OnGotFocus(e);
			// DrawTips hides the tip while Focused, so a focus change must repaint both to show or
			// hide the tip and to redraw the border.
			InvalidateByOs();
		}

		/// <summary>
		/// 当失去焦点时重画边框
		/// </summary>
		protected override void OnLostFocus(EventArgs e)
		{
			base.OnLostFocus(e);
			InvalidateByOs();
		}

		/// <summary>
		/// 进入控件即显示鼠标停留信息
		/// </summary>
		protected override void OnMouseEnter(EventArgs e)
		{
			base.OnMouseEnter(e);
			// Activates only when both a ToolTip and non-empty text exist.
			if (_toolTip != null && !string.IsNullOrEmpty(_tipText))
			{
				_toolTip.Active = true;
				_toolTip.SetToolTip(this, _tipText);
			}
		}

		/// <summary>
		/// 离开控件设置提示信息为不可见状态
		/// </summary>
		protected override void OnMouseLeave(EventArgs e)
		{
			base.OnMouseLeave(e);
			if (_toolTip != null)
			{
				_toolTip.Hide(this);
				// Deactivating keeps the ToolTip from popping up again until the next mouse enter
				// sets it active.
				_toolTip.Active = false;
			}
		}

		/// <summary>
		/// 设置控件的背景颜色
		/// </summary>
		protected override void OnReadOnlyChanged(EventArgs e)
		{
			SetBackColor();
			base.OnReadOnlyChanged(e);
		}

		/// <summary>
		/// 在此编辑框显示空文本提示和重画边框
		/// </summary>
		protected override void WndProc(ref Message m)
		{
			// Base painting runs first; the custom drawing must come after it, or the system text
			// box would paint over the tip and the border.
			base.WndProc(ref m);
			switch (m.Msg)
			{
				case WM_PAINT:
					try
					{
						// Any failure while drawing is swallowed so that a paint error does not
						// escape the window procedure; the Graphics object is disposed either way.
						using (Graphics g = Graphics.FromHwnd(Handle))
						{
							DrawTips(g);
							DrawBorder(g);
						}
					}
					catch
					{ }
					break;
			}
		}

		/// <summary>
		/// 初始化控件
		/// </summary>
		private void Init()
		{
			DoubleBuffered = true;
			SetStyle(ControlStyles.OptimizedDoubleBuffer, true);

			//默认应是单线边框，边框颜色需要自定义绘制
			BorderStyle = BorderStyle.FixedSingle;
			SetBackColor();
		}


		/// <summary>
		/// 背景色由启用和只读影响
		/// </summary>
		private void SetBackColor()
		{
			// Disabled takes precedence over read-only: a disabled read-only box gets
			// ControlLight, not the grey below.
			if (!Enabled)
			{
				BackColor = SystemColors.ControlLight;
				return;
			}

			if (ReadOnly)
			{
				//该颜色近似位于静态和编辑框之间。
				const byte a = 0xff;
				const byte r = 0xf0;
				const byte g = 0xf0;
				const byte b = 0xf0;

				BackColor = Color.FromArgb(a, r, g, b);
				return;
			}

			BackColor = Color.White;
		}

		/// <summary>
		/// 使无效以便产生边框重画，响应OS重画边框
		/// </summary>
		private void InvalidateByOs()
		{
			Invalidate();
		}


		/// <summary>
		/// 为空文本框显示自定义的提示
		/// </summary>
		private void DrawTips(Graphics graphics)
		{
			// All three conditions must hold: typed text, an empty tip or focus each suppress
			// drawing. The tip is clipped to the client area with an ellipsis and centred
			// vertically.
			if (Text.Length == 0 && !string.IsNullOrEmpty(EmptyTextTip) && !Focused)
			{
				TextRenderer.DrawText(graphics, EmptyTextTip, Font,
					ClientRectangle, EmptyTextTipColor,
					TextFormatFlags.EndEllipsis
					| TextFormatFlags.VerticalCenter);
			}
		}

		/// <summary>
		/// 负责绘制这个编辑控件的边框
		/// </summary>
		private void DrawBorder(Graphics graphics)
		{
			//只处理单线的情况，3D效果是OS自动绘制完成的。
			if (BorderStyle == BorderStyle.FixedSingle)
			{
				//多行的情况需要考虑滚动条
				if (!Multiline || (ScrollBars != ScrollBars.Vertical && ScrollBars != ScrollBars.Both))
				{
					// Width - 1 and Height - 1 make the rectangle end on the last pixel column and
					// row instead of one past them.
					Rectangle rect =
						new Rectangle(0, 0, Width - 1, Height - 1);
					Renderer.DrawBorder(new BorderRenderEventArgs(graphics, rect));
				}
				else
				{
					if (ScrollBars == ScrollBars.Vertical
						|| ScrollBars == ScrollBars.Both)
					{
						// The border is narrowed by the scroll bar width so that it stops at the
						// scroll bar; for example, Width 200 with a 17-pixel scroll bar gives a
						// rectangle 182 wide. If the reported width is 0, no border is drawn.
						int width = SystemInformation.VerticalScrollBarWidth;
						if (width > 0)
						{
							Rectangle rect =
								new Rectangle(0, 0, Width - width - 1, Height - 1);
							Renderer.DrawBorder(new BorderRenderEventArgs(graphics, rect));
						}
					}
				}
			}
		}
	}
}
