/*
 * A form whose frame is handled outside WinForms: a FormNativeWidow attached to the handle in
 * OnCreateControl manages the window region and the non-client painting. This class holds the
 * layout settings (corner style and radius, caption height, border width, caption font, button
 * sizes and offset) and asks that window to reshape or repaint whenever one of them changes.
 * Setters called before the handle exists only store their values. Client-area bookkeeping is
 * overridden so that the base Form agrees with the custom frame. DisplayRectangle lays out
 * children below the caption and inside the border padding, and OnSizeChanged, SetClientSizeCore
 * and ScaleControl rewrite the base class's private client size and scale limits.
 */
using System;
using System.Windows.Forms;
using Zalteno.Controls.Controls;
using System.Drawing;

namespace Zalteno.Controls
{
	public class FormEx : Form, IFormInfo
	{
        /// <summary>
        /// Insets that RealClientRect uses only while the form is maximized.
        /// </summary>
        private Rectangle _deltaRect;
        /// <summary>
        /// Created on the first OnCreateControl and null until then, so SetRegion and InvalidateNc
        /// do nothing before the handle exists.
        /// </summary>
        private FormNativeWidow _nativeWindow;

        /// <summary>
        /// 窗体圆润程度
        /// </summary>
        private RoundStyle _roundStyle = RoundStyle.All;

        private int _radius = 6;

        /// <summary>
        /// 标题栏的高度
        /// </summary>
        private int _captionHeight = 24;

        /// <summary>
        /// 标题文本使用字体
        /// </summary>
        private Font _captionFont = SystemFonts.CaptionFont;

        /// <summary>
        /// 窗口的边框宽度
        /// </summary>
        private int _borderWidth = 3;


        /// <summary>
        /// 最小化的区域
        /// </summary>
        private Size _minimizeBoxSize = new Size(30, 22);

        /// <summary>
        /// 最大化的区域
        /// </summary>
        private Size _maximizeBoxSize = new Size(30, 22);

        /// <summary>
        /// 关闭区域
        /// </summary>
        private Size _closeBoxSize = new Size(45, 22);

        /// <summary>
        /// 帮助区域
        /// </summary>
        private Size _helpBoxSize = new Size(30, 22);


        /// <summary>
        /// 标题栏的控制按钮的偏移量
        /// </summary>
        private Point _controlBoxOffset = new Point(8, 0);

        /// <summary>
        /// 边框的内边距
        /// </summary>
        private Padding _borderPadding = new Padding(4, 4, 4, 4);


        #region 构造函数

        public FormEx()
		{
        }

        #endregion



        /// <summary>
        /// 获取或设置窗体的圆润样式
        /// </summary>
        [System.ComponentModel.DefaultValue(typeof(RoundStyle), "1")]
        public RoundStyle RoundStyle
        {
            get
            {
                return _roundStyle;
            }
            set
            {
                // Equal values skip the work; a new style needs a new window region before the
                // frame is repainted.
                if (_roundStyle != value)
                {
                    _roundStyle = value;
                    SetRegion();
                    InvalidateNc(false);
                }
            }
        }

        [System.ComponentModel.DefaultValue(6)]
        public int Radius
        {
            get
            {
                return _radius;
            }
            set
            {
                if (_radius != value)
                {
                    // Values below 4 are raised to 4, so setting 2 stores 4. The equality test
                    // uses the raw value, so setting 2 while 4 is stored still rebuilds the
                    // region.
                    _radius = value < 4 ? 4 : value;
                    SetRegion();
                    InvalidateNc(false);
                }
            }
        }


        /// <summary>
        /// 获取或设置标题的高度
        /// </summary>
        [System.ComponentModel.DefaultValue(24)]
        public int CaptionHeight
        {
            get
            {
                return _captionHeight;
            }
            set
            {
                if (_captionHeight != value)
                {
                    // Clamped to the border width as it stands at the time of the call; a later
                    // BorderWidth change does not clamp it again. Passing true marks the frame
                    // size as changed rather than just its appearance.
                    _captionHeight = value < _borderWidth ? _borderWidth : value;
                    InvalidateNc(true);
                }
            }
        }

        /// <summary>
        /// 获取或设置窗体边框宽度
        /// </summary>
        [System.ComponentModel.DefaultValue(3)]
        public int BorderWidth
        {
            get
            {
                return _borderWidth;
            }
            set
            {
                if (_borderWidth != value)
                {
                    // The minimum is 1, so 0 or -5 both store 1.
                    _borderWidth = value < 1 ? 1 : value;
                    InvalidateNc(true);
                }
            }
        }


        /// <summary>
        /// 获取或设置标题栏的文本字体
        /// </summary>
        [System.ComponentModel.DefaultValue(typeof(Font), "CaptionFont")]
        public Font CaptionFont
        {
            get
            {
                return _captionFont;
            }
            set
            {
                // Null falls back to the system caption font, so the getter never returns null;
                // unlike the other setters, this one repaints even when the value is unchanged.
                _captionFont = value ?? SystemFonts.CaptionFont;
                InvalidateNc(false);
            }
        }


        /// <summary>
        /// 表示一个位于客户区和非客户区之间的 4 边边框，这些边框经常是不可见的
        /// </summary>
        protected internal Padding BorderPadding
        {
            get
            {
                return _borderPadding;
            }
            set
            {
                _borderPadding = value;
            }
        }


        /// <summary>
        /// 获取框架客户端
        /// </summary>
        public override Rectangle DisplayRectangle
        {
            get
            {
                // Starts from the whole form rectangle, then removes the border padding on every
                // side, the caption at the top and the form's Padding. For example, a 300x200
                // normal form with the default 4-pixel border padding, a 24-pixel caption and zero
                // Padding gives X 4, Y 28, width 292 and height 168.
                Rectangle rect = RealClientRect;
                rect.X += (_borderPadding.Left + Padding.Left);
                rect.Y += (_borderPadding.Top + _captionHeight + Padding.Top);
                rect.Width -= (_borderPadding.Horizontal + Padding.Horizontal);
                rect.Height -= (_borderPadding.Vertical + _captionHeight + Padding.Vertical);
                return rect;
            }
        }


        /// <summary>
        /// 获取或设置最小化菜单的区域
        /// </summary>
        [System.ComponentModel.DefaultValue(typeof(Size), "30, 22")]
        public Size MinimizeBoxSize
        {
            get
            {
                return _minimizeBoxSize;
            }
            set
            {
                if (_minimizeBoxSize != value)
                {
                    _minimizeBoxSize = value;
                    InvalidateNc(false);
                }
            }
        }

        /// <summary>
        /// 获取或设置最大化菜单的区域
        /// </summary>
        [System.ComponentModel.DefaultValue(typeof(Size), "30, 22")]
        public Size MaximizeBoxSize
        {
            get
            {
                return _maximizeBoxSize;
            }
            set
            {
                if (_maximizeBoxSize != value)
                {
                    _maximizeBoxSize = value;
                    InvalidateNc(false);
                }
            }
        }

        /// <summary>
        /// 获取或设置关闭菜单的区域
        /// </summary>
        [System.ComponentModel.DefaultValue(typeof(Size), "45, 22")]
        public Size CloseBoxSize
        {
            get
            {
                return _closeBoxSize;
            }
            set
            {
                if (_closeBoxSize != value)
                {
                    _closeBoxSize = value;
                    InvalidateNc(false);
                }
            }
        }


        /// <summary>
        /// 获取或设置帮助菜单的区域
        /// </summary>
        [System.ComponentModel.DefaultValue(typeof(Size), "30, 22")]
        public Size HelpBoxSize
        {
            get
            {
                return _helpBoxSize;
            }
            set
            {
                if (_helpBoxSize != value)
                {
                    _helpBoxSize = value;
                    InvalidateNc(false);
                }
            }
        }


        /// <summary>
        /// 获取或设置标题栏控制按钮的偏移量
        /// </summary>
        [System.ComponentModel.DefaultValue(typeof(Point), "8, 0")]
        public Point ControlBoxOffset
        {
            get
            {
                return _controlBoxOffset;
            }
            set
            {
                if (_controlBoxOffset != value)
                {
                    _controlBoxOffset = value;
                    InvalidateNc(false);
                }
            }
        }



        protected override void OnCreateControl()
        {
            base.OnCreateControl();
            // On first creation the native window is built around this form; when the handle is
            // recreated, the existing instance is attached to the new handle instead of a second
            // one being built.
            if (_nativeWindow == null)
            {
                _nativeWindow = new FormNativeWidow(this, this);
            }
            else
            {
                _nativeWindow.AssignHandle(Handle);
            }
        }


        protected Rectangle DeltaRect
        {
            get
            {
                return _deltaRect;
            }
        }


        protected Rectangle RealClientRect
        {
            get
            {
                // A maximized form shrinks by _deltaRect: its X and Y become the origin and its
                // Width and Height are subtracted from the form size. Otherwise the rectangle
                // covers the whole form from (0, 0), frame included.
                if (WindowState == FormWindowState.Maximized)
                {
                    return new Rectangle(_deltaRect.X, _deltaRect.Y, Width - _deltaRect.Width, Height - _deltaRect.Height);
                }
                return new Rectangle(Point.Empty, Size);
            }
        }



        /// <summary>
        /// 在该句柄被销毁后发生
        /// </summary>
        protected override void OnHandleDestroyed(EventArgs e)
        {
            base.OnHandleDestroyed(e);
            if (_nativeWindow != null)
            {
                _nativeWindow.Dispose();
            }
        }


        private void SetRegion()
        {
            if (_nativeWindow != null)
            {
                _nativeWindow.SetRegion();
            }
        }

        /// <summary>
        /// 刷新非客户区
        /// </summary>
        /// <param name="changeFrame">客户区是否改变</param>
        private void InvalidateNc(bool changeFrame)
        {
            if (_nativeWindow != null)
            {
                _nativeWindow.Invalidate(changeFrame);
            }
        }


        /// <summary>
        /// 当大小改变的时候，重新设置客户区大小
        /// </summary>
        protected override void OnSizeChanged(EventArgs e)
        {
            // Only framed forms that show a caption bar (a control box or text) in the normal
            // state are adjusted; maximized, minimized and borderless forms keep the base
            // calculation.
            if (FormBorderStyle != FormBorderStyle.None)
            {
                if (ControlBox || !string.IsNullOrEmpty(Text))
                {
                    if (WindowState == FormWindowState.Normal)
                    {
                        // Control keeps the client size in private fields; writing them before
                        // base.OnSizeChanged makes ClientSize, and any SizeChanged handler, see
                        // the value from ClientSizeFromSize.
                        System.Reflection.FieldInfo clientWidth = typeof(System.Windows.Forms.Control).GetField("clientWidth", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.GetField);
                        System.Reflection.FieldInfo clientHeight = typeof(System.Windows.Forms.Control).GetField("clientHeight", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.GetField);
                        Size newClientSize = ClientSizeFromSize(this.Size);
                        clientWidth.SetValue(this, newClientSize.Width);
                        clientHeight.SetValue(this, newClientSize.Height);
                    }
                }
            }
            base.OnSizeChanged(e);
        }


        /// <summary>
        /// Measures the frame as the form size needed for an empty client area and subtracts it
        /// from the given size; for example, a 16x39 frame turns a 300x200 form into a 284x161
        /// client. An empty size returns empty. A derived form can override it to change the client
        /// size that OnSizeChanged stores.
        /// </summary>
        protected virtual Size ClientSizeFromSize(Size formSize)
        {
            if (formSize == Size.Empty)
            {
                return Size.Empty;
            }
            Size sizeFromClientSize = SizeFromClientSize(Size.Empty);
            return new Size(formSize.Width - sizeFromClientSize.Width, formSize.Height - sizeFromClientSize.Height);
        }




        /// <summary>
        /// 缩放控件
        /// </summary>
        /// <param name="factor">缩放系数</param>
        /// <param name="specified">缩放限定</param>
        protected override void ScaleControl(System.Drawing.SizeF factor, BoundsSpecified specified)
        {
            //当把窗体的最小尺寸和最大尺寸改变时，会缩放控件就进行调整


            //备份最大尺寸和最小尺寸
            Size minSize = this.MinimumSize;
            Size maxSize = this.MaximumSize;
            // The limits and the frame size are captured before base.ScaleControl runs, so the
            // arithmetic below uses the unscaled values.
            Size borderSize = SizeFromClientSize(Size.Empty);

            base.ScaleControl(factor, specified);

            //计算缩放后的最小尺寸和最大尺寸
            if (minSize != Size.Empty)
            {
                // Only the client part of each limit is scaled: the frame is removed first and
                // added back unscaled. For example, a minimum of 400x300 with a 16x39 frame and
                // factor 1.5 gives 384x261, then 576x391.5, rounded to 576x392, then 592x431. An
                // empty size means no limit and is left alone.
                minSize -= borderSize;
                minSize = new Size((int)Math.Round(minSize.Width * factor.Width), (int)Math.Round(minSize.Height * factor.Height))
                    + borderSize;
            }
            if (maxSize != Size.Empty)
            {
                maxSize -= borderSize;
                maxSize = new Size((int)Math.Round(maxSize.Width * factor.Width), (int)Math.Round(maxSize.Height * factor.Height))
                    + borderSize;
            }

            //更新成新的最小和最大尺寸
            this.MinimumSize = minSize;
            // Assigned after scaling, so these values replace whatever limits the base scaling
            // left.
            this.MaximumSize = maxSize;
        }


        protected override void ScaleCore(float x, float y)
        {
            base.ScaleCore(x, y);
        }



        /// <summary>
        /// 设置窗体大小（位置）
        /// </summary>
        protected override void SetBoundsCore(int x, int y, int width, int height,
            BoundsSpecified specified)
        {
            base.SetBoundsCore(x, y, width, height, specified);
        }


        /// <summary>
        /// 设置客户区大小
        /// </summary>
        /// <remarks>ScaleControl等方法会调用该函数，有些地方不处理</remarks>
        protected override void SetClientSizeCore(int x, int y)
        {
            // Reaches private members of Control and Form by name; if any of the four lookups
            // fails, the base implementation is used instead.
            System.Reflection.FieldInfo fieldClientWidth = typeof(Control).GetField("clientWidth", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
            System.Reflection.FieldInfo fieldClientHeight = typeof(Control).GetField("clientHeight", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
            System.Reflection.FieldInfo formStateSetClientSize = typeof(Form).GetField("FormStateSetClientSize", System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic);
            System.Reflection.FieldInfo fieldFormState = typeof(Form).GetField("formState", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
            if ((fieldClientWidth != null) && (fieldClientHeight != null)
                && (fieldFormState != null) && (formStateSetClientSize != null))
            {
                // The form size is set first from the requested client size; the private client
                // fields are then overwritten so that ClientSize returns exactly (x, y).
                Size = SizeFromClientSize(new Size(x, y));
                fieldClientWidth.SetValue(this, x);
                fieldClientHeight.SetValue(this, y);
                System.Collections.Specialized.BitVector32.Section section = (System.Collections.Specialized.BitVector32.Section)formStateSetClientSize.GetValue(this);
                // BitVector32 is a struct, so GetValue returns a copy; each change must be written
                // back with SetValue to affect the form.
                System.Collections.Specialized.BitVector32 formState = (System.Collections.Specialized.BitVector32)fieldFormState.GetValue(this);
                // The set-client-size flag is raised only for the duration of the
                // ClientSizeChanged notification and is cleared right after it.
                formState[section] = 1;
                fieldFormState.SetValue(this, formState);
                OnClientSizeChanged(EventArgs.Empty);
                formState[section] = 0;
                fieldFormState.SetValue(this, formState);
            }
            else
            {
                base.SetClientSizeCore(x, y);
            }
        }
    }
}
