// A stand-in for the Small Basic library's Timer, with only what src/Program.cs uses.
namespace Microsoft.SmallBasic.Library
{
    public static class Timer
    {
        private static System.Windows.Forms.Timer timer;

        public static event SmallBasicCallback Tick;

        /// <summary>
        /// The time between ticks in milliseconds. Setting it starts the timer, which ticks on the
        /// thread that set it once that thread runs the window.
        /// </summary>
        public static Primitive Interval
        {
            set
            {
                if (timer == null)
                {
                    timer = new System.Windows.Forms.Timer();
                    timer.Tick += (sender, e) =>
                    {
                        if (Tick != null)
                        {
                            Tick();
                        }
                    };
                }
                timer.Interval = (int)(double)value;
                timer.Start();
            }
        }
    }
}
