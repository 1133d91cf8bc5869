// A stand-in for the Small Basic library's TextWindow, with only what src/Program.cs uses.
namespace Microsoft.SmallBasic.Library
{
    public static class TextWindow
    {
        // No text window is shown here, so there is nothing to wait for.
        public static void PauseIfVisible()
        {
        }
    }
}
