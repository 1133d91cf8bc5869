// A stand-in for the Small Basic library's TextWindow, with only what src/Program.cs uses.
namespace Microsoft.SmallBasic.Library
{
    public static class TextWindow
    {
        /// <summary>
        /// No text window is ever shown here, so there is nothing to wait for.
        /// </summary>
        public static void PauseIfVisible()
        {
        }
    }
}
