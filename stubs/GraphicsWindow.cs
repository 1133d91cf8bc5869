// A stand-in for the Small Basic library's GraphicsWindow, with only what src/Program.cs uses.
using System.Drawing;
using System.Windows.Forms;

namespace Microsoft.SmallBasic.Library
{
    public static class GraphicsWindow
    {
        // The colour that the next AddRectangle takes.
        internal static Color Brush;

        public static event SmallBasicCallback KeyDown;

        public static event SmallBasicCallback KeyUp;

        // The one window, made when it is first used and shown by EndProgram.
        internal static readonly Form Window = new Canvas();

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

        // The key of the latest key event, as Windows Forms names it.
        public static Primitive LastKey { get; private set; }

        private static void OnKey(KeyEventArgs e, SmallBasicCallback handler)
        {
            LastKey = e.KeyCode.ToString();
            handler?.Invoke();
        }

        // The window draws its shapes in the order they were added, double-buffered so that they
        // don't flicker.
        private sealed class Canvas : Form
        {
            public Canvas()
            {
                DoubleBuffered = true;
                KeyDown += (sender, e) => OnKey(e, GraphicsWindow.KeyDown);
                KeyUp += (sender, e) => OnKey(e, GraphicsWindow.KeyUp);
            }

            protected override void OnPaint(PaintEventArgs e)
            {
                base.OnPaint(e);
                Shapes.Draw(e.Graphics);
            }
        }
    }
}
