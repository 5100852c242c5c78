/*
 * Tests that Recognise launches the program of a stored gesture drawn again, and launches nothing
 * otherwise. The program is touch, and the file it creates is the evidence of a launch.
 */
using System.IO;
using System.Threading;
using GestureMagic.Engine;
using GestureMagic.Forms;
using Xunit;

namespace GestureMagic.Tests
{
    public class PerformTests
    {
        private readonly string launched = Path.Combine(Gestures.Home, "launched.txt");

        public PerformTests()
        {
            Gestures.Clear();
            // A file left by an earlier test would otherwise count as a launch.
            File.Delete(launched);
        }

        [Fact]
        public void StoredGestureDrawnAgainIsLaunched()
        {
            Gestures.Train(Gestures.L(100, 100, 150, 3), "open (touch launched.txt)", "touch", launched);

            // The same shape, larger, elsewhere and sampled more sparsely
            MainForm.Recognise(Gestures.L(600, 200, 400, 7));

            // Process.Start returns before touch runs, so this polls up to 100 times, 100 ms
            // apart, for about ten seconds.
            for (int i = 0; i < 100 && !File.Exists(launched); i++)
                Thread.Sleep(100);
            Assert.True(File.Exists(launched));
        }

        [Fact]
        public void NothingIsLaunchedBelowPrecisionOrWithNoGestures()
        {
            // With no gestures stored, this must launch nothing.
            MainForm.Recognise(Gestures.L(100, 100, 150, 3));
            Gestures.Train(Gestures.L(100, 100, 150, 3), "open (touch launched.txt)", "touch", launched);

            // A straight line must score below the precision against the stored L.
            MainForm.Recognise(Gestures.Line(100, 100, 300));

            Thread.Sleep(1000);
            Assert.False(File.Exists(launched));
        }

        [Fact]
        public void MatchSetNamesTheClosestStoredGesture()
        {
            Gestures.Train(Gestures.L(100, 100, 150, 3), "l", "touch", launched);
            Gestures.Train(Gestures.Line(100, 100, 300), "line", "touch", launched);

            string name = null;
            // MatchSet returns the best score and sets name through ref.
            Assert.True(GestureEngine.MatchSet(Gestures.Line(50, 400, 600), ref name) >= 0.9f);
            Assert.Equal("line", name);
        }
    }
}
