// A stand-in for the Small Basic library's SmallBasicApplication, with only what src/Program.cs uses.
using System.Windows.Forms;

namespace Microsoft.SmallBasic.Library.Internal
{
    public static class SmallBasicApplication
    {
        public static void BeginProgram()
        {
        }

        // This shows the graphics window and runs it until the player closes it.
        public static void EndProgram()
        {
            Application.Run(GraphicsWindow.Window);
        }
    }
}
