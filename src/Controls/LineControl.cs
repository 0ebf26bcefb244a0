/*
 * Paints a one-pixel horizontal line through the vertical middle of the control during the
 * background pass, using a gradient brush shaped by a five-point blend.
 */
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Drawing;

namespace Zalteno.Controls
{
   /// <summary>
   /// 分割线
   /// </summary>
   public class LineControl : System.Windows.Forms.Control
   {
      /// <summary>
      /// 分割线
      /// <para>Segmentation of lines.</para>
      /// </summary>
      public LineControl()
      {
          //修改自定义控件闪烁的问题
         SetStyle(ControlStyles.UserPaint | ControlStyles.ResizeRedraw | ControlStyles.SupportsTransparentBackColor | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);//可以用户重画+更新大小时重画+支持透明度+在WM_PAINT中画

      }

      /// <summary>
      /// 绘制背景。
      /// </summary>
      /// <param name="e"></param>
      protected override void OnPaintBackground(PaintEventArgs e)
      {
         base.OnPaintBackground(e);
         Graphics g  =e.Graphics;
         Rectangle rect = this.ClientRectangle;
         // Centres the strip vertically: a 20-pixel-high client area puts it at Y 10, spanning the
         // full width.
         rect.Y =rect.Height/2;
         rect.Height =1;
         using(LinearGradientBrush b = new LinearGradientBrush(
            rect,
            Color.FromArgb(195,200,209),
            Color.FromArgb(195,200,209),
            180f))
         {
            Blend blend = new Blend();
            // Positions pair by index with the factors below, so both arrays need equal length,
            // with positions starting at 0 and ending at 1.
            blend.Positions=new float[]{0.0f,0.3f,0.5f,0.7f,1.0f};
            blend.Factors =new float[]{1.0f,0.8f,0.4f,0.2f,0.0f};
            b.Blend = blend;
            g.FillRectangle(b,rect);
         }
      }
   }
}
