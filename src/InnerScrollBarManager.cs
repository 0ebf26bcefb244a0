/*
 * Subclasses an existing native control window and repaints its horizontal bar, vertical bar and
 * corner sizer with the shared renderer, onto three mask windows placed over them. WndProc sends
 * paint, cursor, position, style, scroll, capture and mouse-leave messages to handlers that redraw
 * or reposition inside an empty catch and then always run default processing. Drawing reads the
 * window style to find which bars exist and whether the control is disabled, and reads scroll
 * geometry and position from the system. It then computes bar-local rectangles and picks a state
 * for each part from the last recorded press or the live cursor. Each bar is rendered off-screen
 * and copied onto its mask in one blit.
 */
using System.Windows.Forms;
using System;
using System.Runtime.InteropServices;
using System.Drawing;
using Zalteno.Controls.Win32;
using Zalteno.Controls.Win32.Struct;
using Helper = Zalteno.Controls.Win32.Helper;
namespace Zalteno.Controls
{
	internal class InnerScrollBarManager : NativeWindow, IDisposable
	{
		/// <summary>
		/// Mask window for one bar or the sizer; painting any mask makes its owner redraw every
		/// visible bar, and exceptions from that draw are discarded inside the paint handler.
		/// </summary>
		private class ScrollBarMaskControl : MaskControlBase
		{
			private InnerScrollBarManager _owner;
			public ScrollBarMaskControl(InnerScrollBarManager owner) : base(owner.HControlWnd, Rectangle.Empty)
			{
				this._owner = owner;
			}
			protected override void OnPaint(IntPtr hWnd)
			{
				try
				{
					this._owner.DrawScrollBar();
				}
				catch
				{
				}
			}
		}
		private bool _disposed = false;
		private IntPtr _hControlWnd;
		private ScrollBarMaskControl _hScrollBar;
		private ScrollBarMaskControl _vScrollBar;
		private ScrollBarMaskControl _sizer;
		/// <summary>
		/// Part pressed on the horizontal bar as recorded by WmSetCursor; GetState draws that part
		/// pressed whatever the cursor is over, until WmCaptureChanged resets it to None.
		/// </summary>
		protected ScrollBarHitTest _lastHScrollBarHitTest;
		protected ScrollBarHitTest _lastVScrollBarHitTest;
		/// <summary>
		/// Only read by CalculateRect: when true and the request is SB.THUMBTRACK, the thumb is
		/// placed from nTrackPos instead of nPos.
		/// </summary>
		private bool _richEditor;

        public InnerScrollBarManager(IntPtr hControlWnd) : this(hControlWnd, false)
        {
        }

        /// <summary>
        /// Cleared by WmScroll while the thumb is being dragged, so the next WmPaint skips one
        /// redraw and sets it back to true; other handlers still draw.
        /// </summary>
        bool _bNeedPaint = true; 
        /// <summary>
        /// The masks are created before AssignHandle because handlers reached after subclassing
        /// draw through their handles; visibility and bounds are then taken from the current style
        /// and bar positions.
        /// </summary>
        public InnerScrollBarManager(IntPtr hControlWnd, bool richEditor)
		{
            this._hControlWnd = hControlWnd;
			this._richEditor = richEditor;
			this.CreateHandle();
			base.AssignHandle(hControlWnd);
			this.SetVisible(hControlWnd);
			this.SetBounds();
		}
		~InnerScrollBarManager()
		{
			this.Dispose(false);
		}
		/// <summary>
		/// Read from RendererManager on every access, so a change of the shared renderer shows at
		/// the next draw.
		/// </summary>
		protected RendererBase Renderer
		{
			get
			{
				return RendererManager.Renderer;
			}
		}
		internal IntPtr HControlWnd
		{
			get
			{
				return this._hControlWnd;
			}
		}
		/// <summary>
		/// Used as the arrow length along the horizontal bar and, in SetBounds, as the height of
		/// the sizer mask.
		/// </summary>
		private int ArrowCx
		{
			get
			{
				return SystemInformation.HorizontalScrollBarArrowWidth;
			}
		}
		private int ArrowCy
		{
			get
			{
				return SystemInformation.VerticalScrollBarArrowHeight;
			}
		}
		/// <summary>
		/// Each handled case returns because its handler already calls base.WndProc in a finally
		/// block; unlisted messages reach default processing at the end.
		/// </summary>
		protected override void WndProc(ref Message m)
		{
			switch (m.Msg)
			{
				case 15:
					this.WmPaint(ref m);
					return;
				// The background-erase message is treated like a non-client paint: bars are
				// redrawn, then default processing runs.
				case WM.ERASEBKGND:
				case WM.NCPAINT:
					this.WmNcPaint(ref m);
					return;
				case WM.SETCURSOR:
					this.WmSetCursor(ref m);
					return;
				case 71:
					this.WmWindowposChanged(ref m);
					return;
				case WM.STYLECHANGED:
					this.WmStyleChanged(ref m);
					return;
				case 276:
				case 277:
					this.WmScroll(ref m);
					return;
				case WM.CAPTURECHANGED:
					this.WmCaptureChanged(ref m);
					return;
				case WM.NCMOUSELEAVE:
					this.WmNcMouseLeave(ref m);
					return;
				case WM.CTLCOLORSCROLLBAR:
					this.WmCtlColorScrollBar(ref m);
					return;
			}
			base.WndProc(ref m);
        }

		/// <summary>
		/// When WmScroll has just cleared _bNeedPaint this paint skips drawing and only re-arms the
		/// flag; default processing runs in every case, even if drawing throws.
		/// </summary>
		protected virtual void WmPaint(ref Message m)
		{
			try
			{
				try
				{
                    if(_bNeedPaint)
					    this.DrawScrollBar();
                    else
                        _bNeedPaint = true;
				}
				catch
				{
				}
			}
			finally
			{
				base.WndProc(ref m);
			}
		}
 


		protected virtual void WmNcPaint(ref Message m)
		{
            
            try
			{
				try
				{
					this.DrawScrollBar();
				}
				catch
				{
				}
			}
			finally
			{
				base.WndProc(ref m);

			 
			}
		}
		/// <summary>
		/// Runs on cursor messages over the control; only the two hit-test codes handled below
		/// cause a redraw, so hover highlighting follows the cursor across the bars.
		/// </summary>
		protected virtual void WmSetCursor(ref Message m)
		{
			try
			{
                try
                { 

				// LParam carries the hit-test code in its low word and the mouse message in its
				// high word; code 6 is handled as the horizontal bar and 7 as the vertical one.
				int hitTest = Helper.LOWORD(m.LParam);
				if (hitTest == 6 || hitTest == 7)
				{
					int mouseMsg = Helper.HIWORD(m.LParam);
					// Only for mouse message 513 is the part under the cursor stored, which
					// GetState then keeps pressed until capture changes.
					if (mouseMsg == 513)
					{
						if (hitTest == 6)
						{
							this._lastHScrollBarHitTest = this.GetScrollBarHitTestInfo(m.HWnd, true);
						}
						else
						{
							this._lastVScrollBarHitTest = this.GetScrollBarHitTestInfo(m.HWnd, false);
						}
					}
					this.DrawScrollBar();
				}
                }
                catch
                {
                }
			}
            finally{
                base.WndProc(ref m);
            }
		}
		/// <summary>
		/// Clears both recorded presses only when LParam is zero, and redraws so pressed parts
		/// return to hover or normal states.
		/// </summary>
		protected virtual void WmCaptureChanged(ref Message m)
		{
			try
			{
				try
				{
					if (m.LParam == IntPtr.Zero)
					{
						this._lastHScrollBarHitTest = ScrollBarHitTest.None;
						this._lastVScrollBarHitTest = ScrollBarHitTest.None;
						this.DrawScrollBar();
					}
				}
				catch
				{
				}
			}
			finally
			{
				base.WndProc(ref m);
			}
		}
		/// <summary>
		/// The request code is the low word of WParam. Drawing happens before default processing,
		/// using the request so a drag can place the thumb from nTrackPos.
		/// </summary>
		protected virtual void WmScroll(ref Message m)
		{
			try
			{
				try
				{
                    int request = Helper.LOWORD(m.WParam);

                    bool thumbMoving = (request == SB.THUMBTRACK || request == SB.THUMBPOSITION);
                    // While the thumb is moving, the paint that follows does not redraw over the
                    // thumb drawn here.
                    _bNeedPaint = !thumbMoving;
					this.DrawScrollBar(request);
                }
				catch
				{
				}
			}
			finally
			{
				base.WndProc(ref m);
			}
		}
		protected virtual void WmNcMouseLeave(ref Message m)
		{
			try
			{
				try
				{
					this.DrawScrollBar();
				}
				catch
				{
				}
			}
			finally
			{
				base.WndProc(ref m);
			}
		}
		/// <summary>
		/// Keeps the masks aligned with the bars after the control moves or resizes, and matches
		/// their visibility to the current style.
		/// </summary>
		protected virtual void WmWindowposChanged(ref Message m)
		{
		
			try
			{
				try
				{
					this.SetBounds();
					this.SetVisible(m.HWnd);
				}
				catch
				{
				}
			}
			finally
			{
				base.WndProc(ref m);
			}
		}
		protected virtual void WmCtlColorScrollBar(ref Message m)
		{
			
			try
			{
				try
				{
					this.SetBounds();
					this.SetVisible(m.HWnd);
					this.DrawScrollBar();
				}
				catch
				{
				}
			}
			finally
			{
				base.WndProc(ref m);
			}
		}
		/// <summary>
		/// Only the style change with WParam -16 is handled; visibility comes from styleNew in the
		/// passed STYLESTRUCT.
		/// </summary>
		protected virtual void WmStyleChanged(ref Message m)
		{
			try
			{
				try
				{
					STYLESTRUCT styleStruct;
					if (m.WParam.ToInt32() == -16) // GWL_STYLE
					{
                        styleStruct = (STYLESTRUCT)m.GetLParam(typeof(STYLESTRUCT));
						this.SetVisible(styleStruct.styleNew);
					}
				}
				catch
				{
				}
			}
			finally
			{
				base.WndProc(ref m);
			}
		}
		/// <summary>
		/// A request of -1 matches no scroll code, so CalculateRect places the thumb from nPos.
		/// </summary>
		internal virtual void DrawScrollBar()
		{
			this.DrawScrollBar(-1);
		}
		/// <summary>
		/// Draws each bar the style says exists. A bar is drawn disabled when the style marks the
		/// control disabled or when its page exceeds its range, for example nMin 0, nMax 49, nPage
		/// 60.
		/// </summary>
		internal virtual void DrawScrollBar(int request)
		{
			bool horizontal;
			bool sizer;
			bool vertical;
			int controlStyle = this.GetHasScrollBarInfo(this.HControlWnd, out horizontal, out vertical, out sizer);
			bool enabled = this.GetEnabled(controlStyle);
			if (horizontal)
			{
				SCROLLINFO scrollInfo = this.GetScrollInfo(this.HControlWnd, 0);
                if (scrollInfo.nPage > (scrollInfo.nMax - scrollInfo.nMin))
                    enabled = false;

                Rectangle bounds;
				Rectangle trackRect;
				Rectangle topLeftArrowRect;
				Rectangle bottomRightArrowRect;
				Rectangle thumbRect;
				this.CalculateRect(true, request, out bounds, out trackRect, out topLeftArrowRect, out bottomRightArrowRect, out thumbRect);
				ControlState topLeftArrowState;
				ControlState bottomRightArrowState;
				ControlState thumbState;
				this.GetState(true, enabled, out topLeftArrowState, out bottomRightArrowState, out thumbState);
				this.DrawScrollBar(this._hScrollBar.Handle, bounds, trackRect, topLeftArrowRect, bottomRightArrowRect, thumbRect, topLeftArrowState, bottomRightArrowState, thumbState, Orientation.Horizontal, enabled);
			}
			if (vertical)
			{
				// Enabled is read again from the style because the horizontal branch may have
				// cleared it for its own range.
				enabled = this.GetEnabled(controlStyle);
				SCROLLINFO vScrollInfo = this.GetScrollInfo(this.HControlWnd, 1);
				if (vScrollInfo.nPage > (vScrollInfo.nMax - vScrollInfo.nMin))
					enabled = false;
				Rectangle vBounds;
				Rectangle vTrackRect;
				Rectangle vTopLeftArrowRect;
				Rectangle vBottomRightArrowRect;
				Rectangle vThumbRect;
				this.CalculateRect(false, request, out vBounds, out vTrackRect, out vTopLeftArrowRect, out vBottomRightArrowRect, out vThumbRect);
				ControlState vTopLeftArrowState;
				ControlState vBottomRightArrowState;
				ControlState vThumbState;
				this.GetState(false, enabled, out vTopLeftArrowState, out vBottomRightArrowState, out vThumbState);
				this.DrawScrollBar(this._vScrollBar.Handle, vBounds, vTrackRect, vTopLeftArrowRect, vBottomRightArrowRect, vThumbRect, vTopLeftArrowState, vBottomRightArrowState, vThumbState, Orientation.Vertical, enabled);
				// The sizer is drawn only inside the vertical branch, and the sizer flag is set
				// only when both bars exist.
				if (sizer)
				{
					Rectangle sizerBounds = new Rectangle(0, 0, this.ArrowCx, this.ArrowCy);
					ImageDc imageDc = new ImageDc(vBounds.Width, vBounds.Height);
					IntPtr hdc = NativeMethods.GetDC(this._sizer.Handle);
					try
					{
						using (Graphics graphics = Graphics.FromHdc(imageDc.Hdc))
						{
                            using (ScrollBarRenderSizerEventArgs e = new ScrollBarRenderSizerEventArgs(graphics, sizerBounds, enabled))
							{
								this.Renderer.DarwScrollBarSizer(e);
							}
						}
						// Copies the off-screen image onto the sizer mask's DC with the raster
						// operation given.
						NativeMethods.BitBlt(hdc, 0, 0, vBounds.Width, vBounds.Height, imageDc.Hdc, 0, 0, 13369376);
                    }
					finally
					{
						NativeMethods.ReleaseDC(this._sizer.Handle, hdc);
						imageDc.Dispose();
					}
				}
			}
		}

		/// <summary>
		/// Produces rectangles local to the bar, with the origin at its top-left corner. Example
		/// for a horizontal bar 200 wide with 17-pixel arrows: track 166; nMin 0, nMax 99, nPage 20
		/// gives range 100 and thumb 33. nPos 80 gives X = 80*(166-33)/(100-20) + 17 = 150 and Y =
		/// 183, which is where the right arrow starts.
		/// </summary>
		internal void CalculateRect(bool bHorizontal, int request, out Rectangle bounds, out Rectangle trackRect, out Rectangle topLeftArrowRect, out Rectangle bottomRightArrowRect, out Rectangle thumbRect)
		{
			RECT rc = default(RECT);
			Point thumbPoint = default(Point);
            int arrowWidth;
			uint objId;
            int sb;
            int cxThumb;

            SCROLLBARINFO scrollBarInfo;
			if (bHorizontal)
			{
				arrowWidth = this.ArrowCx;
				// Object id for the horizontal bar, paired with bar index 0; the vertical branch
				// uses its own id and index 1.
				objId = 4294967290u;
				sb = 0;
				cxThumb = SystemInformation.HorizontalScrollBarThumbWidth;
			}
			else
			{
                arrowWidth = this.ArrowCy;
				objId = 4294967291u;
				sb = 1;
				cxThumb = SystemInformation.VerticalScrollBarThumbHeight;
			}
			scrollBarInfo = this.GetScrollBarInfo(this.HControlWnd, objId);
			rc = scrollBarInfo.rcScrollBar;
			// Shifts the bar rectangle to the origin, so bounds holds only its size.
			NativeMethods.OffsetRect(ref rc, -rc.Left, -rc.Top);
			bounds = rc.Rect;
			thumbPoint.X = scrollBarInfo.xyThumbTop;
			thumbPoint.Y = scrollBarInfo.xyThumbBottom;
			int cxTrack;
            if (bHorizontal)
				cxTrack = bounds.Width - arrowWidth * 2;
			else
				cxTrack = bounds.Height - arrowWidth * 2;
			SCROLLINFO scrollInfo = this.GetScrollInfo(this.HControlWnd, sb);

            int nRange = scrollInfo.nMax - scrollInfo.nMin + 1;


            int thumbSize = NativeMethods.MulDiv(cxTrack, (int)scrollInfo.nPage, nRange);
			// The thumb never shrinks below the system minimum thumb length.
			if (thumbSize < cxThumb)
			{
                thumbSize = cxThumb;
			}
			// When even the minimum thumb does not fit in the track, X and Y are both the arrow
			// length, giving an empty thumb next to the first arrow.
			if (thumbSize > cxTrack)
			{
				thumbPoint.X = arrowWidth;
				thumbPoint.Y = arrowWidth;
			}
			else
			{
				int pos = scrollInfo.nPos;
				if (request == SB.THUMBTRACK && this._richEditor)
				{
					pos = scrollInfo.nTrackPos;
				}
                thumbPoint.X = NativeMethods.MulDiv(pos, cxTrack - thumbSize, (int)(nRange - scrollInfo.nPage));
				thumbPoint.X += arrowWidth;
				thumbPoint.Y = thumbPoint.X + thumbSize;
			}
			// The track rectangle covers the whole bar; arrows and thumb are painted over it
			// afterwards.
			trackRect = bounds;
			if (bHorizontal)
			{
				topLeftArrowRect = new Rectangle(0, 0, arrowWidth, bounds.Height);
				bottomRightArrowRect = new Rectangle(bounds.Width - arrowWidth, 0, arrowWidth, bounds.Height);
				thumbRect = new Rectangle(thumbPoint.X, 0, thumbPoint.Y - thumbPoint.X, bounds.Height);
				return;
			}
			topLeftArrowRect = new Rectangle(0, 0, bounds.Width, arrowWidth);
			bottomRightArrowRect = new Rectangle(0, bounds.Height - arrowWidth, bounds.Width, arrowWidth);
			thumbRect = new Rectangle(0, thumbPoint.X, bounds.Width, thumbPoint.Y - thumbPoint.X);
		}
		/// <summary>
		/// A press recorded for this bar decides the state first, and a recorded Track press leaves
		/// every part Normal. With no recorded press, the part under the live cursor becomes
		/// Pressed while the left key is down and Highlight otherwise. Disabled bars stay Normal.
		/// </summary>
		internal void GetState(bool bHorizontal, bool bEnabled, out ControlState topLeftArrowState, out ControlState bottomRightArrowState, out ControlState thumbState)
		{
			topLeftArrowState = ControlState.Normal;
			bottomRightArrowState = ControlState.Normal;
			thumbState = ControlState.Normal;
			topLeftArrowState = ControlState.Normal;
			bottomRightArrowState = ControlState.Normal;
			thumbState = ControlState.Normal;
			if (bHorizontal)
			{
				switch (this._lastHScrollBarHitTest)
				{
				case ScrollBarHitTest.LeftArrow:
					topLeftArrowState = ControlState.Pressed;
					return;
				case ScrollBarHitTest.RightArrow:
					bottomRightArrowState = ControlState.Pressed;
					return;
				case ScrollBarHitTest.Thumb:
					thumbState = ControlState.Pressed;
					return;
				case ScrollBarHitTest.Track:
					return;
				}
			}
			else
			{
				switch (this._lastVScrollBarHitTest)
				{
				case ScrollBarHitTest.TopArrow:
					topLeftArrowState = ControlState.Pressed;
					return;
				case ScrollBarHitTest.BottomArrow:
					bottomRightArrowState = ControlState.Pressed;
					return;
				case ScrollBarHitTest.Thumb:
					thumbState = ControlState.Pressed;
					return;
				case ScrollBarHitTest.Track:
					return;
				}
			}
			ScrollBarHitTest scrollBarHitTestInfo = this.GetScrollBarHitTestInfo(this.HControlWnd, bHorizontal);
			bool leftPressed = Helper.LeftKeyPressed();
			switch (scrollBarHitTestInfo)
			{
			case ScrollBarHitTest.TopArrow:
			case ScrollBarHitTest.LeftArrow:
				if (bEnabled)
				{
					topLeftArrowState = (leftPressed ? ControlState.Pressed : ControlState.Highlight);
					return;
				}
				return;
			case ScrollBarHitTest.BottomArrow:
			case ScrollBarHitTest.RightArrow:
				if (bEnabled)
				{
					bottomRightArrowState = (leftPressed ? ControlState.Pressed : ControlState.Highlight);
					return;
				}
				return;
			case ScrollBarHitTest.Thumb:
				if (bEnabled)
				{
					thumbState = (leftPressed ? ControlState.Pressed : ControlState.Highlight);
				}
				return;
			default:
				return;
			}
		}


		/// <summary>
		/// Draws the track, then the top or left arrow, then the bottom or right arrow, then the
		/// thumb, each over the previous one. The finished image reaches the mask in one blit, and
		/// the DC and image are released in finally.
		/// </summary>
		internal void DrawScrollBar(IntPtr maskHWnd, Rectangle bounds, Rectangle trackRect, Rectangle topLeftArrowRect, Rectangle bottomRightArrowRect, Rectangle thumbRect, ControlState topLeftArrowState, ControlState bottomRightArrowState, ControlState thumbState, Orientation direction, bool bEnabled)
		{
			bool bHorizontal = direction == Orientation.Horizontal;
			ArrowDirection arrowDirection;
			RendererBase renderer = this.Renderer;
			ImageDc imageDc = new ImageDc(bounds.Width, bounds.Height);
			IntPtr hdc = NativeMethods.GetDC(maskHWnd);
			try
			{
				using (Graphics g = Graphics.FromHdc(imageDc.Hdc))
				{
                    using (ScrollBarRenderTrackEventArgs e = new ScrollBarRenderTrackEventArgs( g, trackRect, direction, bEnabled))
					{
						renderer.DarwScrollBarTrack(e);

					}
					arrowDirection = (bHorizontal ? ArrowDirection.Left : ArrowDirection.Up);
                    using (ScrollBarRenderArrowEventArgs e = new ScrollBarRenderArrowEventArgs(g, topLeftArrowRect, topLeftArrowState, arrowDirection, direction, bEnabled))
					{
						renderer.DarwScrollBarArrow(e);
					}
					arrowDirection = (bHorizontal ? ArrowDirection.Right : ArrowDirection.Down);
					using (ScrollBarRenderArrowEventArgs e2 = new ScrollBarRenderArrowEventArgs(g, bottomRightArrowRect, bottomRightArrowState, arrowDirection, direction, bEnabled))
					{
						renderer.DarwScrollBarArrow(e2);
					}
					using (ScrollBarRenderThumbEventArgs e3 = new ScrollBarRenderThumbEventArgs(g, thumbRect, thumbState, direction, bEnabled))
					{
						renderer.DarwScrollBarThumb(e3);
					}
				}
				NativeMethods.BitBlt(hdc, 0, 0, bounds.Width, bounds.Height, imageDc.Hdc, 0, 0, 13369376);
			}
			finally
			{
				NativeMethods.ReleaseDC(maskHWnd, hdc);
				imageDc.Dispose();
			}
		}
		/// <summary>
		/// Creates the three mask windows; only the constructor calls it.
		/// </summary>
		internal void CreateHandle()
		{
			this._hScrollBar = new ScrollBarMaskControl(this);
			this._vScrollBar = new ScrollBarMaskControl(this);
			this._sizer = new ScrollBarMaskControl(this);
			this._hScrollBar.CreateHandle();
			this._vScrollBar.CreateHandle();
			this._sizer.CreateHandle();
		}
		internal SCROLLBARINFO GetScrollBarInfo(IntPtr hWnd, uint objid)
		{
			SCROLLBARINFO scrollBarInfo = default(SCROLLBARINFO);
			// cbSize must be set before the call.
			scrollBarInfo.cbSize = Marshal.SizeOf(scrollBarInfo);
			NativeMethods.GetScrollBarInfo(hWnd, objid, ref scrollBarInfo);
			return scrollBarInfo;
		}
		/// <summary>
		/// Bar index 0 is used for horizontal and 1 for vertical by its callers; cbSize and fMask
		/// are set before the call, and the results read are nMin, nMax, nPage, nPos and nTrackPos.
		/// </summary>
		private SCROLLINFO GetScrollInfo(IntPtr hWnd, int sb)
		{
			SCROLLINFO scrollInfo = default(SCROLLINFO);
			scrollInfo.cbSize = (uint)Marshal.SizeOf(scrollInfo);
			scrollInfo.fMask = 0x17;
            NativeMethods.GetScrollInfo(hWnd, sb, ref scrollInfo);
			return scrollInfo;
		}
		internal int GetControlStyle(IntPtr hWnd)
		{
            return NativeMethods.GetWindowLong(hWnd, -16);
		}

        /// <summary>
        /// Returns the style it read so DrawScrollBar can pass it to GetEnabled without reading it
        /// again.
        /// </summary>
        internal int GetHasScrollBarInfo(IntPtr hWnd, out bool horizontal, out bool vertical, out bool sizer)
		{
			int controlStyle = this.GetControlStyle(hWnd);
            this.GetHasScrollBarInfo(controlStyle, out horizontal, out vertical, out sizer);
			return controlStyle;
		}
		internal void GetHasScrollBarInfo(int style, out bool horizontal, out bool vertical, out bool sizer)
		{
			horizontal = ((style & 1048576) != 0);
			vertical = ((style & 2097152) != 0);
			sizer = (horizontal && vertical);
		}
		internal bool GetEnabled(IntPtr hWnd)
		{
			int controlStyle = this.GetControlStyle(hWnd);
			return this.GetEnabled(controlStyle);
		}
		internal bool GetEnabled(int style)
		{
			// The control counts as enabled when this style bit is clear.
			return (style & 134217728) == 0;
		}
		/// <summary>
		/// Compares the screen cursor with the screen rectangle of the bar. The arrows are tested
		/// first, then the thumb, and anything else inside the bar is Track; None is returned when
		/// the cursor is outside the bar.
		/// </summary>
		internal ScrollBarHitTest GetScrollBarHitTestInfo(IntPtr hWnd, bool bHorizontal)
		{
			Point point = default(Point);
			RECT rect = default(RECT);
			RECT hitRect = default(RECT);
            int arrowWidth;
			uint id;
            if (bHorizontal)
			{
				arrowWidth = this.ArrowCx;
				id = 4294967290u;
			}
			else
			{
				arrowWidth = this.ArrowCy;
				id = 4294967291u;
			}
			SCROLLBARINFO scrollBarInfo = this.GetScrollBarInfo(hWnd, id);
			rect = scrollBarInfo.rcScrollBar;
			hitRect = rect;
			NativeMethods.GetCursorPos(ref point);
			// The thumb offsets from SCROLLBARINFO are widened to the minimum thumb length before
			// the thumb test, and the code treats them as offsets from the bar's edge.
			Point thumbPoint = this.GetThumbPoint(bHorizontal, rect.Rect, arrowWidth, new Point(scrollBarInfo.xyThumbTop, scrollBarInfo.xyThumbBottom));
            if (bHorizontal)
			{
                if (NativeMethods.PtInRect(ref rect, point))
				{
                    hitRect.Right = hitRect.Left + arrowWidth;

                    if (NativeMethods.PtInRect(ref hitRect, point))
						return ScrollBarHitTest.LeftArrow;
                  			
                    hitRect.Left = rect.Right - arrowWidth;
					hitRect.Right = rect.Right;

                    if (NativeMethods.PtInRect(ref hitRect, point))
						return ScrollBarHitTest.RightArrow;
					
					hitRect.Left = rect.Left + thumbPoint.X;
					hitRect.Right = rect.Left + thumbPoint.Y;
					
					if (NativeMethods.PtInRect(ref hitRect, point))
						return ScrollBarHitTest.Thumb;
					return ScrollBarHitTest.Track;
				}
			}
			else if (NativeMethods.PtInRect(ref rect, point))
			{
				hitRect.Bottom = rect.Top + arrowWidth;
				if (NativeMethods.PtInRect(ref hitRect, point))
				{
					return ScrollBarHitTest.TopArrow;
				}
				hitRect.Top = rect.Bottom - arrowWidth;
				hitRect.Bottom = rect.Bottom;
				if (NativeMethods.PtInRect(ref hitRect, point))
				{
					return ScrollBarHitTest.BottomArrow;
				}
				hitRect.Top = rect.Top + thumbPoint.X;
				hitRect.Bottom = rect.Top + thumbPoint.Y;
				if (NativeMethods.PtInRect(ref hitRect, point))
				{
					return ScrollBarHitTest.Thumb;
				}
				return ScrollBarHitTest.Track;
			}
			return ScrollBarHitTest.None;
		}
		/// <summary>
		/// Enlarges a thumb shorter than the system minimum and keeps it before the far arrow.
		/// Example: bar width 200, arrow 17, minimum 17, thumb (170,180): Y becomes 187, which
		/// passes 183, so the thumb becomes (166,183).
		/// </summary>
		internal Point GetThumbPoint(bool bHorizontal, Rectangle bounds, int arrowWidth, Point thumbPoint)
		{
			int minThumbSize = bHorizontal ? SystemInformation.HorizontalScrollBarThumbWidth : SystemInformation.VerticalScrollBarThumbHeight;
			if (thumbPoint.Y - thumbPoint.X < minThumbSize)
			{
				thumbPoint.Y = thumbPoint.X + minThumbSize;
				if (bHorizontal)
				{
					if (thumbPoint.Y > bounds.Width - arrowWidth)
					{
						thumbPoint.X = bounds.Width - arrowWidth - minThumbSize;
						thumbPoint.Y = bounds.Width - arrowWidth;
					}
				}
				else if (thumbPoint.Y > bounds.Height - arrowWidth)
				{
					thumbPoint.X = bounds.Height - arrowWidth - minThumbSize;
					thumbPoint.Y = bounds.Height - arrowWidth;
				}
			}
			return thumbPoint;
		}
		internal void SetVisible(IntPtr hWnd)
		{
			int controlStyle = this.GetControlStyle(hWnd);
			this.SetVisible(controlStyle);
		}
		/// <summary>
		/// All masks are hidden unless the style's visible bit is set; otherwise each mask shows
		/// only if the style has its bar, and the sizer only when both bars exist.
		/// </summary>
		internal void SetVisible(int style)
		{
			bool visible = (style & 268435456) != 0;
			if (visible)
			{
				bool horizontal;
				bool vertical;
				bool sizer;
				this.GetHasScrollBarInfo(style, out horizontal, out vertical, out sizer);
				if (horizontal)
				{
					this._hScrollBar.SetVisible(true);
				}
				else
				{
					this._hScrollBar.SetVisible(false);
				}
				if (vertical)
				{
					this._vScrollBar.SetVisible(true);
				}
				else
				{
					this._vScrollBar.SetVisible(false);
				}
				if (sizer)
				{
					this._sizer.SetVisible(true);
					return;
				}
				this._sizer.SetVisible(false);
				return;
			}
			else
			{
				this._hScrollBar.SetVisible(false);
				this._vScrollBar.SetVisible(false);
				this._sizer.SetVisible(false);
				
			}
		}
		/// <summary>
		/// Like SetVisible(int), but reads bar presence from the control's current style instead of
		/// a passed one.
		/// </summary>
		internal void SetVisible(bool bVisible)
		{
			if (bVisible)
			{
				bool horizontal;
				bool vertical;
				bool sizer;
				this.GetHasScrollBarInfo(this.HControlWnd, out horizontal, out vertical, out sizer);
				if (horizontal)
				{
					this._hScrollBar.SetVisible(true);
				}
				else
				{
					this._hScrollBar.SetVisible(false);
				}
				if (vertical)
				{
					this._vScrollBar.SetVisible(true);
				}
				else
				{
					this._vScrollBar.SetVisible(false);
				}
				if (sizer)
				{
					this._sizer.SetVisible(true);
					return;
				}
				this._sizer.SetVisible(false);
				return;
			}
			else
			{
				this._hScrollBar.SetVisible(false);
				this._vScrollBar.SetVisible(false);
				this._sizer.SetVisible(false);
				return;
			}
		}
		/// <summary>
		/// rcScrollBar is in screen coordinates; each top-left corner is converted to the parent
		/// window's client coordinates before the mask is positioned.
		/// </summary>
		internal void SetBounds()
		{
			RECT rect = default(RECT);
            SCROLLBARINFO scrollBarInfo;
			IntPtr parent = NativeMethods.GetParent(this.HControlWnd);
			Point point = default(Point);
			bool horizontal;
			bool vertical;
			bool sizer;
			this.GetHasScrollBarInfo(this.HControlWnd, out horizontal, out vertical, out sizer);
			if (vertical)
			{
				scrollBarInfo = this.GetScrollBarInfo(this.HControlWnd, 4294967291u);
				rect = scrollBarInfo.rcScrollBar;
				point.X = rect.Left;
				point.Y = rect.Top;
				NativeMethods.ScreenToClient(parent, ref point);
				this._vScrollBar.SetBounds(new Rectangle(point.X, point.Y, rect.Right - rect.Left, rect.Bottom - rect.Top));
			}
			if (horizontal)
			{
				scrollBarInfo = this.GetScrollBarInfo(this.HControlWnd, 4294967290u);
				rect = scrollBarInfo.rcScrollBar;
				point.X = rect.Left;
				point.Y = rect.Top;
				NativeMethods.ScreenToClient(parent, ref point);
				this._hScrollBar.SetBounds(new Rectangle(point.X, point.Y, rect.Right - rect.Left, rect.Bottom - rect.Top));
			}
			if (sizer)
			{
				scrollBarInfo = this.GetScrollBarInfo(this.HControlWnd, 4294967291u);
				// The sizer sits directly below the vertical bar, matches its width and is ArrowCx
				// tall.
				rect = new RECT(scrollBarInfo.rcScrollBar.Left, scrollBarInfo.rcScrollBar.Bottom, scrollBarInfo.rcScrollBar.Right, scrollBarInfo.rcScrollBar.Bottom + this.ArrowCx);
				point.X = rect.Left;
				point.Y = rect.Top;
				NativeMethods.ScreenToClient(parent, ref point);
				this._sizer.SetBounds(new Rectangle(point.X, point.Y, rect.Right - rect.Left, rect.Bottom - rect.Top));
			}
		}
		public void Dispose()
		{
			this.Dispose(true);
			GC.SuppressFinalize(this);
		}
		/// <summary>
		/// Masks are disposed only on an explicit Dispose; the subclass handle is released on both
		/// paths, and only the first call does anything.
		/// </summary>
		protected virtual void Dispose(bool disposing)
		{
			if (!this._disposed) {
				if (disposing) {
					if (this._hScrollBar != null) {
						this._hScrollBar.Dispose();
						this._hScrollBar = null;
					}
					if (this._vScrollBar != null) {
						this._vScrollBar.Dispose();
						this._vScrollBar = null;
					}
					if (this._sizer != null) {
						this._sizer.Dispose();
						this._sizer = null;
					}
				}
				base.ReleaseHandle();
			}
			this._disposed = true;
		}
	}
}
