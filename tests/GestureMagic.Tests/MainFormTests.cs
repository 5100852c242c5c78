/*
 * Tests MainForm's View replay, its Delete button, and that a changed option reaches the particle
 * engine and is saved. Each test begins with an empty gesture store and disposes the form it
 * created.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using GestureMagic.Engine;
using GestureMagic.Forms;
using GestureMagic.Model;
using GestureMagic.Persistance;
using GestureMagic.Properties;
using Xunit;

namespace GestureMagic.Tests
{
    /// <summary>
    /// These need an X display (xvfb-run).
    /// </summary>
    public class MainFormTests : IDisposable
    {
        private MainForm form;

        /// <summary>
        /// xUnit creates a new instance for each test, so every test starts with no stored
        /// gestures.
        /// </summary>
        public MainFormTests()
        {
            Gestures.Clear();
        }

        public void Dispose()
        {
            // The form is null when a test fails before creating it, and ?. skips it then.
            form?.Dispose();
        }

        [Fact]
        public void ViewReplaysTheGestureAcrossTheScreenInTheReplayColour()
        {
            GestureSet gesture = Gestures.Train(Gestures.L(0, 0, 100, 2), "l", "touch", "");
            // The constructor sets the static MainForm.engine and applies the settings, so it must
            // run before View.
            form = new MainForm();
            Rectangle screen = Screen.PrimaryScreen.Bounds;
            // These are the same scaled points View replays, so first and last mark where the
            // plume starts and ends.
            IList points = GestureEngine.ScaleToScreen(gesture, screen.Width, screen.Height);
            SerialisablePoint first = (SerialisablePoint)points[0];
            SerialisablePoint last = (SerialisablePoint)points[points.Count - 1];

            // Drawing onto a bitmap rather than the screen lets the test read back each pixel.
            using (Bitmap bitmap = new Bitmap(screen.Width, screen.Height))
            {
                using (Graphics g = Graphics.FromImage(bitmap))
                {
                    MainForm.View(gesture, g);
                }

                Color start = Strongest(bitmap, first.X, first.Y);
                Assert.NotEqual(0, start.A);
                Assert.NotEqual(0, Strongest(bitmap, last.X, last.Y).A);
                // The corner that the L leaves open stays empty
                Assert.Equal(0, Strongest(bitmap, last.X, first.Y).A);
                // The inverted orange plume is blue
                Assert.True(start.B > start.R);
            }
        }

        [Fact]
        public void DeleteRemovesTheSelectedGestureOnly()
        {
            Gestures.Train(Gestures.L(0, 0, 100, 2), "keep", "touch", "");
            Gestures.Train(Gestures.Line(0, 0, 100), "gone", "touch", "");
            form = new MainForm();
            form.Show();
            // Controls looks a control up by the Name that InitializeComponent gives it.
            ListBox list = (ListBox)form.Controls["gestureList"];
            Button delete = (Button)form.Controls["deleteButton"];

            // With nothing selected, View and Delete do nothing
            ((Button)form.Controls["viewButton"]).PerformClick();
            delete.PerformClick();
            Assert.Equal(2, list.Items.Count);

            list.SelectedItem = "gone";
            delete.PerformClick();

            // Deleting must update all three places: the storage, the list box and the saved file.
            Assert.Equal(new object[] { "keep" }, GestureStorage.Names);
            Assert.Equal(new object[] { "keep" }, list.Items.Cast<object>());
            Assert.DoesNotContain("gone", Gestures.SavedXml());
        }

        [Fact]
        public void ChangedOptionReachesTheEngineAndIsSavedWithTheOthers()
        {
            form = new MainForm();
            try
            {
                // This assignment raises PropertyChanged, and MainForm's handler saves the
                // settings and copies them onto the engine at once.
                Settings.Default.maxSize = 33;
                Assert.Equal(33, MainForm.engine.MaxSize);

                // Reload reads back the saved values, and the untouched colour must come back as
                // (255,128,0) rather than empty.
                Settings.Default.Reload();
                Assert.Equal(33, Settings.Default.maxSize);
                Assert.Equal(Color.FromArgb(255, 128, 0), Settings.Default.plumeColor);
            }
            finally
            {
                // Puts maxSize back to 90 so later tests and runs never see 33; this assignment is
                // saved in the same way.
                Settings.Default.maxSize = 90;
            }
        }

        /// <summary>
        /// The most opaque pixel near a point, where a particle spawned there is drawn
        /// </summary>
        private static Color Strongest(Bitmap bitmap, float x, float y)
        {
            // Starting from Transparent (alpha 0) means an empty area returns alpha 0. The window
            // runs from 30 pixels before the point to 100 past it on each axis, clamped to the
            // bitmap, and reads every second pixel. For the point (10, 5) it reads i from 0 to 108
            // and j from 0 to 104.
            Color strongest = Color.Transparent;
            for (int i = Math.Max(0, (int)x - 30); i < Math.Min(bitmap.Width, (int)x + 100); i += 2)
                for (int j = Math.Max(0, (int)y - 30); j < Math.Min(bitmap.Height, (int)y + 100); j += 2)
                    if (bitmap.GetPixel(i, j).A > strongest.A)
                        strongest = bitmap.GetPixel(i, j);
            return strongest;
        }
    }
}
