/*
 * Runs the game once on a background thread and checks its window by drawing it to a bitmap and by
 * reading shape positions. The Game fixture starts the program, waits for its window, and closes
 * the window after all the tests. GameTests runs every read and key press on the window's thread
 * through Invoke. It reaches the program's private shape names and its tick method by reflection.
 * Tests that move shapes move them back, so the shared game is left as it was.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Microsoft.SmallBasic.Library;
using Xunit;

// The game runs once for all the tests, as its start runs it, on a thread of its own.
public sealed class Game : IDisposable
{
    /// <summary>
    /// IsBackground lets the test process end even if the program's thread is still running.
    /// </summary>
    public readonly Thread Thread = new Thread(_SmallBasicProgram._Main) { IsBackground = true };
    public readonly Form Window;

    public Game()
    {
        Thread.Start();
        // Waits up to 20 seconds for the program's window to exist and have a handle, since Invoke
        // needs a handle.
        SpinWait.SpinUntil(() => Application.OpenForms.Count > 0 && Application.OpenForms[0].IsHandleCreated, 20000);
        Window = Application.OpenForms[0];
    }

    public void Dispose()
    {
        // Close has to run on the window's thread. Closing the window ends Application.Run in
        // EndProgram, so _Main returns and the thread can finish.
        Window.Invoke(new Action(Window.Close));
        Assert.True(Thread.Join(10000), "The program did not end when its window was closed.");
    }
}

// Each test reads the window inside one Invoke, since the timer moves the stripes between calls.
public sealed class GameTests : IClassFixture<Game>
{
    private static readonly string[] stripes = { "çizgi1", "çizgi2", "çizgi3", "çizgi4" };
    private readonly Game game;

    public GameTests(Game game)
    {
        this.game = game;
    }

    [Fact]
    public void StartShowsTheRoadFourStripesAndTheCarInTheLeftLane()
    {
        Assert.True(game.Thread.IsAlive);
        Assert.Equal(new Size(600, 400), OnWindow(() => game.Window.ClientSize));
        Tuple<Bitmap, double[]> seen = OnWindow(() => Tuple.Create(Picture(), StripeTops()));
        // Across row 200 the road is black from x 150 to 449, with green on each side.
        AssertRow(seen.Item1, 200, new[] { 149, 150, 449, 450 }, Color.Green, Color.Black, Color.Black, Color.Green);
        // Halfway down, each stripe on screen is white from x 290 to 309.
        foreach (int y in seen.Item2.Select(top => (int)top + 50).Where(y => y >= 0 && y < 400))
        {
            AssertRow(seen.Item1, y, new[] { 289, 290, 309, 310 }, Color.Black, Color.White, Color.White, Color.Black);
        }
        Rectangle car = Car(seen.Item1);
        Assert.Equal(new Size(60, 120), car.Size);
        // The car starts in the left half of the road.
        Assert.InRange(car.Left, 150, 240);
    }

    [Fact]
    public void TheRoadScrollsAndItsStripesStayOnIt()
    {
        double[] before = OnWindow(StripeTops);
        Thread.Sleep(300);
        double[] after = OnWindow(StripeTops);
        Assert.All(Enumerable.Range(0, 4), i => Assert.NotEqual(before[i], after[i]));
        // Tops stay between -195, where a wrapped stripe restarts, and 395.
        Assert.All(after, top => Assert.InRange(top, -195d, 395d));
    }

    [Fact]
    public void ATickBringsEachStripeThatReaches400BackAboveTheTopAndMovesItDownFromThere()
    {
        double[][] tops = OnWindow(() =>
        {
            double[] start = StripeTops();
            // Every stripe is put at 395, so the first tick wraps each one and the second shows
            // the plain step of 5.
            Array.ForEach(stripes, stripe => Shapes.Move(Field(stripe), 290, 395));
            _SmallBasicProgram.tiktok();
            double[] wrapped = StripeTops();
            _SmallBasicProgram.tiktok();
            double[] moved = StripeTops();
            for (int i = 0; i < 4; i++)
            {
                // Restores the starting tops so that the other tests see the road as it was.
                Shapes.Move(Field(stripes[i]), 290, start[i]);
            }
            return new[] { wrapped, moved };
        });
        Assert.Equal(new[] { -195d, -195d, -195d, -195d }, tops[0]);
        // -195 + 5 = -190 after one ordinary tick.
        Assert.Equal(new[] { -190d, -190d, -190d, -190d }, tops[1]);
    }

    [Fact]
    public void ArrowKeysMoveTheCarAndOtherKeysDoNot()
    {
        Assert.Equal(new[] { -10d, 0d }, Press(Keys.Left));
        Assert.Equal(new[] { 10d, 0d }, Press(Keys.Right));
        Assert.Equal(new[] { 0d, -5d }, Press(Keys.Up));
        Assert.Equal(new[] { 0d, 5d }, Press(Keys.Down));
        Assert.Equal(new[] { 0d, 0d }, Press(Keys.Space));
    }

    [Fact]
    public void LettingGoOfAKeySetsTheTiltedCarUpright()
    {
        Size[] cars = OnWindow(() =>
        {
            Key("OnKeyDown", Keys.Left);
            Size tilted = Car(Picture()).Size;
            Key("OnKeyUp", Keys.Left);
            Size upright = Car(Picture()).Size;
            // Left moved the car 10 to the left, and a Right press moves it back for later tests.
            Press(Keys.Right);
            return new[] { tilted, upright };
        });
        // Rotation about the centre widens the box of purple pixels, so a tilted car no longer
        // measures 60 by 120.
        Assert.NotEqual(new Size(60, 120), cars[0]);
        Assert.Equal(new Size(60, 120), cars[1]);
    }

    private T OnWindow<T>(Func<T> read)
    {
        // A call that is already on the window's thread runs read directly, so nested calls such
        // as Press inside an Invoke still work.
        return (T)game.Window.Invoke(read);
    }

    private Bitmap Picture()
    {
        Bitmap picture = new Bitmap(600, 400);
        game.Window.DrawToBitmap(picture, new Rectangle(0, 0, 600, 400));
        return picture;
    }

    private static void AssertRow(Bitmap picture, int y, int[] xs, params Color[] colors)
    {
        // Colours are compared as ARGB numbers, since a named Color never equals a pixel's Color
        // even when both hold the same value.
        Assert.Equal(colors.Select(color => color.ToArgb()), xs.Select(x => picture.GetPixel(x, y).ToArgb()));
    }

    // The car is the smallest rectangle that holds every purple pixel.
    private static Rectangle Car(Bitmap picture)
    {
        // The index walks the picture row by row, so i = 601 is the point (1, 1).
        Point[] purple = Enumerable.Range(0, 600 * 400).Select(i => new Point(i % 600, i / 600))
            .Where(p => picture.GetPixel(p.X, p.Y).ToArgb() == Color.Purple.ToArgb()).ToArray();
        // FromLTRB treats right and bottom as exclusive, hence the + 1: a car spanning x 150 to
        // 209 is 60 wide.
        return Rectangle.FromLTRB(purple.Min(p => p.X), purple.Min(p => p.Y), purple.Max(p => p.X) + 1, purple.Max(p => p.Y) + 1);
    }

    private static Primitive Field(string name)
    {
        return (Primitive)typeof(_SmallBasicProgram).GetField(name, BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
    }

    private static double[] StripeTops()
    {
        return stripes.Select(stripe => (double)Shapes.GetTop(Field(stripe))).ToArray();
    }

    private void Key(string handler, Keys key)
    {
        // Calling the protected handler raises the form's key event as a real key would, which
        // sets LastKey and runs the program's callback.
        typeof(Control).GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(game.Window, new object[] { new KeyEventArgs(key) });
    }

    // This returns how far the car moved when a key went down and up.
    private double[] Press(Keys key)
    {
        return OnWindow(() =>
        {
            Primitive car = Field("araba");
            double left = (double)Shapes.GetLeft(car), top = (double)Shapes.GetTop(car);
            Key("OnKeyDown", key);
            Key("OnKeyUp", key);
            // Gives the change in left and top, for example -10 and 0 for Left.
            return new[] { (double)Shapes.GetLeft(car) - left, (double)Shapes.GetTop(car) - top };
        });
    }
}
