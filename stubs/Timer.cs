// A stand-in for the Small Basic library's Timer, with only what src/Program.cs uses.
namespace Microsoft.SmallBasic.Library
{
    public static class Timer
    {
        private static readonly System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();

        static Timer()
        {
            timer.Tick += (sender, e) => Tick?.Invoke();
        }

        public static event SmallBasicCallback Tick;

        // Setting the milliseconds between ticks starts the timer, which ticks on the window's
        // thread.
        public static Primitive Interval
        {
            set
            {
                timer.Interval = (int)(double)value;
                timer.Start();
            }
        }
    }
}
