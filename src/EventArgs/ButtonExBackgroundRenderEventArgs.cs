/*
 * Carries everything a renderer needs to paint a split button: the button itself, the rectangles
 * of its main part and its split part, and the control state of each part. The graphics object and
 * clip rectangle go to the base paint arguments. Every value is set once in the constructor and
 * exposed read-only, so one instance describes a single paint pass.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Zalteno.Controls
{
    public class ButtonExBackgroundRenderEventArgs : PaintEventArgs
    {
        /// <summary>
        /// clipRect is the painted area, while buttonRect and splitButtonRect locate the two parts
        /// inside it; each part has its own state so they can be hovered or pressed separately.
        /// </summary>
        public ButtonExBackgroundRenderEventArgs(ButtonEx button, Graphics graphics, Rectangle clipRect, Rectangle buttonRect, Rectangle splitButtonRect, ControlState buttonState, ControlState splitButtonState)
            : base(graphics, clipRect)
        {
            _button = button;
            _buttonRect = buttonRect;
            _splitButtonRect = splitButtonRect;
            _buttonState = buttonState;
            _splitButtonState = splitButtonState;
        }

        private ButtonEx _button;
        public ButtonEx Button
        {
            get
            {
                return _button;
            }
        }

        private Rectangle _buttonRect;
        public Rectangle ButtonRectangle
        {
            get
            {
                return _buttonRect;
            }
        }

        private Rectangle _splitButtonRect;
        public Rectangle SplitButtonRectangle
        {
            get
            {
                return _splitButtonRect;
            }
        }

        private ControlState _buttonState;
        public ControlState ButtonState
        {
            get
            {
                return _buttonState;
            }
        }

        private ControlState _splitButtonState;
        public ControlState SplitButtonState
        {
            get
            {
                return _splitButtonState;
            }
        }
    }
}
