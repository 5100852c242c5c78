/*
 * Tests training in two ways. One trains through Gestures.Train and checks the saved XML is
 * normalised. The other drives a real TrainingForm with mouse events while a timer fills in and
 * closes each dialog it opens.
 */
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml.Linq;
using GestureMagic.Forms;
using GestureMagic.Model;
using GestureMagic.Persistance;
using Xunit;

namespace GestureMagic.Tests
{
    public class TrainingTests
    {
        public TrainingTests()
        {
            Gestures.Clear();
        }

        [Fact]
        public void TrainedGestureIsSavedNormalised()
        {
            // Both arms are 200 long, so the y span also stands for the longer side.
            Gestures.Train(Gestures.L(100, 50, 200, 3), "open (touch launched.txt)", "touch", "launched.txt");

            XElement gesture = XDocument.Parse(Gestures.SavedXml()).Root.Element("GestureSet");
            Assert.Equal("open (touch launched.txt)", (string)gesture.Element("name"));
            Assert.Equal("touch", (string)gesture.Element("executable"));
            Assert.Equal("launched.txt", (string)gesture.Element("arguments"));
            // One stroke of 32 points, its longer side spanning 1 and its mean at the origin
            XElement[] points = gesture.Elements("strokes").Single().Elements().ToArray();
            Assert.Equal(32, points.Length);
            float[] xs = points.Select(p => (float)p.Element("X")).ToArray();
            float[] ys = points.Select(p => (float)p.Element("Y")).ToArray();
            Assert.Equal(1, ys.Max() - ys.Min(), 3);
            Assert.Equal(0, xs.Average(), 3);
            Assert.Equal(0, ys.Average(), 3);
        }

        [Fact]
        public void TrainingAgainOnTheSameFormStoresANewGestureUnderAnUnusedName()
        {
            // Creating MainForm sets the static MainForm.engine from the settings before the
            // TrainingForm is used.
            using (MainForm main = new MainForm())
            using (TrainingForm form = new TrainingForm())
            {
                form.Show();
                // NameForm receives "open", and ExecutableForm's two boxes receive "touch" and ""
                // in their Controls order.
                Train(form, Gestures.L(100, 100, 200, 5), "open", "touch", "");
                // "open" is used, so the warning is closed and another name given
                Train(form, Gestures.Line(100, 300, 400), "open", "line", "touch", "");
            }

            // Each stored name carries its executable in parentheses.
            Assert.Equal(new object[] { "open (touch)", "line (touch)" }, GestureStorage.Names);
            GestureSet l = GestureStorage.GetGestureByName("open (touch)");
            GestureSet line = GestureStorage.GetGestureByName("line (touch)");
            Assert.Single(l.StrokeSets);
            // The line holds none of the L's points
            Assert.All(((IList)line.StrokeSets.Cast<object>().Single()).Cast<SerialisablePoint>(), p => Assert.Equal(0, p.Y, 3));
        }

        /// <summary>
        /// Clicks, moves the pointer through the points and clicks again, as the user does; each
        /// dialog that then opens gets the next answers in its text boxes and is closed with OK
        /// </summary>
        private static void Train(TrainingForm form, IList points, params string[] answers)
        {
            // Answers are used in order of the dialogs, and within each dialog in the order of its
            // text boxes.
            Queue<string> queue = new Queue<string>(answers);
            // The raised click blocks while a dialog is modal, but a Windows Forms timer still
            // ticks on that dialog's message loop, which is what lets it answer.
            using (Timer timer = new Timer { Interval = 100 })
            {
                timer.Tick += delegate
                {
                    // The DialogResult None check skips a dialog already answered but not yet
                    // closed. ToList copies the forms first, because closing them changes
                    // OpenForms.
                    foreach (Form dialog in Application.OpenForms.Cast<Form>().Where(f => f.Modal && f.DialogResult == DialogResult.None).ToList())
                    {
                        foreach (TextBox box in dialog.Controls.OfType<TextBox>())
                            box.Text = queue.Dequeue();
                        // Setting DialogResult on a modal form closes it, and ShowDialog returns
                        // OK.
                        dialog.DialogResult = DialogResult.OK;
                    }
                };
                timer.Start();
                Raise(form, "OnMouseClick", new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0));
                foreach (SerialisablePoint point in points)
                {
                    // The events carry position 0,0, so only the moved pointer gives each point's
                    // place.
                    Cursor.Position = new Point((int)point.X, (int)point.Y);
                    Raise(form, "OnMouseMove", new MouseEventArgs(MouseButtons.None, 0, 0, 0, 0));
                }
                Raise(form, "OnMouseClick", new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0));
            }
            // Every answer must have been used, so a dialog that never opened fails the test.
            Assert.Empty(queue);
        }

        /// <summary>
        /// The protected On methods are called by reflection and raise the event to its handlers as
        /// a real mouse event would.
        /// </summary>
        private static void Raise(Control control, string method, MouseEventArgs e)
        {
            typeof(Control).GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(control, new object[] { e });
        }
    }
}
