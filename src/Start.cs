internal static class Start
{
    /// <summary>
    /// The program starts here and runs the game until its window is closed.
    /// </summary>
    [System.STAThread]
    static void Main()
    {
        _SmallBasicProgram._Main();
    }
}
