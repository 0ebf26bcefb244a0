/*
 * Borderless popup form drawn with a white background and a one-pixel dark gray square border;
 * DrawBorder can be called by other code with a rounded style and an optional inner border.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Zalteno.Controls.Win32;
using Helper = Zalteno.Controls.Win32.Helper;
using Zalteno.Controls.Drawing;
namespace Zalteno.Controls
{
	public class PopupFormEx : PopupFormBase
	{
        public PopupFormEx(IPopupControl popupControl) : base(popupControl)
		{
			this.Init();
		}
		/// <summary>
		/// The inner border is drawn one pixel inside the outer one, on the same radius and round
		/// style.
		/// </summary>
		public static void DrawBorder(Graphics g, Rectangle bounds, RoundStyle roundStyle, int radius, Color borderColor, Color innerBorderColor, bool drawInnerBorder)
		{
			using (GraphicsPath graphicsPath = GraphicsPathHelper.CreatePath(bounds, radius, roundStyle, false))
			{
				using (Pen pen = new Pen(borderColor))
				{
					g.DrawPath(pen, graphicsPath);
				}
			}
			if (drawInnerBorder)
			{
				bounds.Inflate(-1, -1);
				using (GraphicsPath innerPath = GraphicsPathHelper.CreatePath(bounds, radius, roundStyle, false))
				{
					using (Pen innerPen = new Pen(innerBorderColor))
					{
						g.DrawPath(innerPen, innerPath);
					}
				}
			}
		}
		protected override void OnPaint(PaintEventArgs e)
		{
			Graphics g = e.Graphics;
			// Width and height are reduced by one so the right and bottom edges of the pen fall
			// inside the form; a 433-wide form draws its last column at x = 432.
			Rectangle bounds = new Rectangle(Point.Empty, base.Size);
			bounds.Width -= 1;
			bounds.Height -= 1;
			using (new SmoothingModeGraphics(g))
			{
				PopupFormEx.DrawBorder(g, bounds, RoundStyle.None, 0, Color.FromArgb(65, 65, 65), Color.Empty, false);
			}
		}
		/// <summary>
		/// Sets a fixed client size of 433 by 285 and a white background while layout is suspended.
		/// </summary>
		private void Init()
		{
            this.SuspendLayout();
            this.BackColor = Color.White;  
			base.ClientSize = new Size(433, 285);
			base.ResumeLayout();
		}
	}
}
