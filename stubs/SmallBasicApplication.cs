// A stand-in for the Small Basic library's SmallBasicApplication, with only what src/Program.cs uses.
using System.Windows.Forms;

namespace Microsoft.SmallBasic.Library.Internal
{
    public static class SmallBasicApplication
    {
        public static void BeginProgram()
        {
        }

        /// <summary>
        /// Shows the graphics window and runs it until the player closes it.
        /// </summary>
        public static void EndProgram()
        {
            Application.Run(GraphicsWindow.Window);
        }
    }
}
