/*
 * Replaces the native track bar's painting with output from the shared renderer. On WM_PAINT the
 * control opens a paint cycle with BeginPaint. DrawTrackBar then asks the native control for its
 * channel rectangle, thumb rectangle and tick count, draws background, ticks, track and thumb into
 * an off-screen ImageDc, and copies the result to the window in one BitBlt. If the native control
 * reports an empty channel, the base class paints into the BeginPaint DC instead. Renderer
 * switches repaint each instance through RendererManager.RendererChanged, which Dispose
 * unsubscribes.
 */
namespace Zalteno.Controls
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    using Zalteno.Controls.Win32;
    using Zalteno.Controls.Win32.Const;
    using Zalteno.Controls.Win32.Struct;

    /// <summary>
    /// Represents a Windows enhanced track bar control.
    /// </summary>
    [ToolboxBitmap(typeof(TrackBar))]
    public class TrackBarEx : TrackBar
    {
        // We should render the widget when we receive a WM_PAINT message, not when an Horizontal or a Vertical message received.
        // Or the widget will not render at the beginning time of app startup and after destkop display settings changed.
        private Boolean _bPainting;
        /// <summary>
        /// Backing field of TrackBarStyle. This class only stores it and repaints when it changes.
        /// </summary>
        TrackBarStyle _trackBarStyle;

        /// <summary>
        /// Initializes a new instance of the <see cref="TrackBarEx"/> class.
        /// </summary>
        public TrackBarEx()
        {
            // Subscribing to the static RendererChanged keeps the instance referenced until
            // Dispose detaches the handler.
            SetStyle(ControlStyles.UserPaint | ControlStyles.SupportsTransparentBackColor, true);
            RendererManager.RendererChanged += new EventHandler(RendererChanged);
        }

        protected RendererBase Renderer
        {
            get { return RendererManager.Renderer; }
        }

        
        [DefaultValue(typeof(TrackBarStyle), "0")]
        public TrackBarStyle TrackBarStyle
        {
            get { return _trackBarStyle; }
            set
            {
                if (_trackBarStyle != value)
                {
                    _trackBarStyle = value;
                    Invalidate();
                }
            }
        }

        protected override void WndProc(ref Message m)
        {
            switch (m.Msg)
            {
                case 0x000F://WM_PAINT
                    // A WM_PAINT that arrives while one is still being handled goes to the base
                    // unchanged, instead of starting a second BeginPaint cycle.
                    if (!_bPainting)
                    {
                        PAINTSTRUCT paintStruct = new PAINTSTRUCT();

                        _bPainting = true;
                        NativeMethods.BeginPaint(m.HWnd, ref paintStruct);
                        // use graphics to draw
                        if (!DrawTrackBar(m.HWnd))
                        {
                            m.WParam = paintStruct.hdc; // BeginPaint 已验证更新区域, 基类画到它的 DC 上
                            base.WndProc(ref m);
                        }
                        // ValidateRect clears the painted area from the update region before
                        // EndPaint, so the same area does not produce another WM_PAINT.
                        NativeMethods.ValidateRect(m.HWnd, ref paintStruct.rcPaint);
                        NativeMethods.EndPaint(m.HWnd, ref paintStruct);
                        _bPainting = false;

                        m.Result = Result.TRUE;
                    }
                    else
                    {
                        base.WndProc(ref m);
                    }
                    break;
                default:
                    base.WndProc(ref m);
                    break;
            }
        }

        protected override void Dispose(Boolean disposing)
        {
            if (disposing)
            {
                RendererManager.RendererChanged -= new EventHandler(RendererChanged);
            }
            base.Dispose(disposing);
        }

        private void RendererChanged(object sender, EventArgs e)
        {
            Invalidate(false);
        }

        private Boolean ThumbHovering(RECT thumbRect)
        {
            RECT windowRect = new RECT();
            Point ptCursorPos = new Point();

            NativeMethods.GetWindowRect(Handle, ref windowRect);
            // The thumb rectangle is relative to the control, while GetCursorPos returns screen
            // coordinates. The thumb is therefore shifted by the window's top-left corner before
            // PtInRect.
            NativeMethods.OffsetRect(ref thumbRect, windowRect.Left, windowRect.Top);
            NativeMethods.GetCursorPos(ref ptCursorPos);

            if (NativeMethods.PtInRect(ref thumbRect, ptCursorPos))
            {
                return true;
            }
            return false;
        }

        private Boolean DrawTrackBar(IntPtr hWnd)
        {
            ControlState controlState = ControlState.Normal;

            Boolean isHorizontal = Orientation == Orientation.Horizontal;

            ImageDc imageDc = new ImageDc(Width, Height);  // Create a memory dc to improve rendering quality
            RECT channelRect = new RECT();
            // Thumb rectangle
            RECT thumbRect = new RECT();

            Graphics memoryGraphics = Graphics.FromHdc(imageDc.Hdc);
            NativeMethods.SendMessage(hWnd, 0x041A, 0, ref channelRect); // TBM_GETCHANNELRECT
            NativeMethods.SendMessage(hWnd, 0x0419, 0, ref thumbRect); // TBM_GETTHUMBRECT
            // For vertical bars, Left is swapped with Top and Right with Bottom, transposing the
            // channel rectangle into trackRect.
            Rectangle trackRect = isHorizontal ? channelRect.Rect :
                Rectangle.FromLTRB(channelRect.Top, channelRect.Left, channelRect.Bottom, channelRect.Right);

            if (trackRect.IsEmpty) // 本机轨道栏没有给出通道矩形, 由基类绘制
            {
                // Both the Graphics and the memory DC are released on this early exit, because the
                // caller then falls back to base painting.
                memoryGraphics.Dispose();
                imageDc.Dispose();
                return false;
            }

            // Hover requires the cursor inside the thumb. Pressed also requires
            // Helper.LeftKeyPressed() to return true. In every other case the state stays Normal.
            if (ThumbHovering(thumbRect))
            {
                if (Helper.LeftKeyPressed())
                {
                    controlState = ControlState.Pressed;
                }
                else
                {
                    controlState = ControlState.Hover;
                }
            }

            RendererBase renderer = Renderer;

            ////////////////////////////////////////////////////////////////////////////////////////
            // Begin drawing
            using (PaintEventArgs e = new PaintEventArgs(memoryGraphics, ClientRectangle))
            {
                // OnPaintBackground fills the memory surface with the control's background, and
                // then the renderer paints its own background over it.
                OnPaintBackground(e);
                renderer.DrawTrackBarExBackground(e);
            }

            int tickCount = NativeMethods.SendMessage(hWnd, 0x0410, 0, 0); // TBM_GETNUMTICS

            if (tickCount > 0) 
            {
                var tickList = new System.Collections.Generic.List<float>(tickCount);

                Int32 thumbVisualWidth = isHorizontal ? thumbRect.Rect.Width : thumbRect.Rect.Height;
                Int32 visualWidth = channelRect.Right - channelRect.Left;
                // Ticks are spread over the channel length minus one thumb width, starting half a
                // thumb in from the left. For example, with channel Left 10 and Right 210, a thumb
                // width of 10 and 5 ticks: gap = (200 - 10) / 4 = 47.5 and base = 15, giving ticks
                // at 15, 62.5, 110, 157.5 and 205.
                Single gap = (visualWidth - thumbVisualWidth) / (Single)(tickCount - 1);
                Single basePosition = channelRect.Left + thumbVisualWidth / 2.0F;

                for (Int32 index = 0; index < tickCount; index++)
                {
                    tickList.Add(basePosition + gap * index);
                }

                using (TrackBarExTickRenderEventArgs e2 = 
                    new TrackBarExTickRenderEventArgs(this, memoryGraphics, trackRect, tickList))
                {
                    renderer.DrawTrackBarExTick(e2);
                }
            }
            
            // Drawing order is background, ticks, track, then thumb, so the thumb ends up on top.
            using (TrackBarExTrackRenderEventArgs e3 = 
                new TrackBarExTrackRenderEventArgs(this, memoryGraphics, trackRect, thumbRect.Rect))
            {
                renderer.DrawTrackBarExTrack(e3);
            }
            
            using (TrackBarExThumbRenderEventArgs e4 = 
                new TrackBarExThumbRenderEventArgs(this, memoryGraphics, trackRect, thumbRect.Rect, controlState))
            {
                renderer.DrawTrackBarExThumb(e4);
            }

            // The Graphics is disposed before BitBlt so that its drawing is finished in the memory
            // DC before the copy.
            memoryGraphics.Dispose();   // Dispose graphics

            // End drawing
            ////////////////////////////////////////////////////////////////////////////////////////

            IntPtr hdc = NativeMethods.GetDC(hWnd);
            // The whole Width by Height bitmap is copied through a DC from GetDC, not the
            // BeginPaint DC, and that DC is released right after.
            NativeMethods.BitBlt(hdc, 0, 0, Width, Height, imageDc.Hdc, 0, 0, 0x00CC0020); // SRCCOPY
            NativeMethods.ReleaseDC(hWnd, hdc);
            imageDc.Dispose();
            // Returning true tells WndProc the control is painted, so the base class does not
            // paint it.
            return true;
        }
    }
}
