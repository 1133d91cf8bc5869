/// <summary>
/// Runs the Small Basic program's entry method on a single-threaded apartment thread.
/// </summary>
internal static class Start
{
    [System.STAThread]
    static void Main()
    {
        _SmallBasicProgram._Main();
    }
}
