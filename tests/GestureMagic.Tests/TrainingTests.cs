using System.Linq;
using System.Xml.Linq;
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
    }
}
