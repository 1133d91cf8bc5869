// A stand-in for the Small Basic library's GraphicsWindow, with only what src/Program.cs uses.
using System.Drawing;
using System.Windows.Forms;

namespace Microsoft.SmallBasic.Library
{
    public static class GraphicsWindow
    {
        private static Canvas window;

        /// <summary>
        /// The colour that the next AddRectangle fills its shape with.
        /// </summary>
        internal static Color Brush;

        public static event SmallBasicCallback KeyDown;

        public static event SmallBasicCallback KeyUp;

        /// <summary>
        /// The one window, made when it is first used and shown by EndProgram.
        /// </summary>
        internal static Form Window
        {
            get
            {
                if (window == null)
                {
                    window = new Canvas();
                    window.KeyDown += (sender, e) => OnKey(e, KeyDown);
                    window.KeyUp += (sender, e) => OnKey(e, KeyUp);
                }
                return window;
            }
        }

        public static Primitive Width
        {
            set
            {
                Window.ClientSize = new Size((int)(double)value, Window.ClientSize.Height);
            }
        }

        public static Primitive Height
        {
            set
            {
                Window.ClientSize = new Size(Window.ClientSize.Width, (int)(double)value);
            }
        }

        public static Primitive BackgroundColor
        {
            set
            {
                Window.BackColor = Color.FromName(value.ToString());
            }
        }

        public static Primitive BrushColor
        {
            set
            {
                Brush = Color.FromName(value.ToString());
            }
        }

        /// <summary>
        /// The name of the key of the latest key event, as Windows Forms names it.
        /// </summary>
        public static Primitive LastKey { get; private set; }

        private static void OnKey(KeyEventArgs e, SmallBasicCallback handler)
        {
            LastKey = e.KeyCode.ToString();
            if (handler != null)
            {
                handler();
            }
        }

        /// <summary>
        /// The window draws its shapes in the order they were added, double-buffered so that
        /// moving shapes don't flicker.
        /// </summary>
        private sealed class Canvas : Form
        {
            public Canvas()
            {
                DoubleBuffered = true;
            }

            protected override void OnPaint(PaintEventArgs e)
            {
                base.OnPaint(e);
                Shapes.Draw(e.Graphics);
            }
        }
    }
}
