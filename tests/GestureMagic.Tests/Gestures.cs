using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using GestureMagic.Engine;
using GestureMagic.Model;
using GestureMagic.Persistance;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace GestureMagic.Tests
{
    /// <summary>
    /// Keeps the tests' gestures and settings in a folder of their own, and trains gestures as
    /// TrainingForm does.
    /// </summary>
    static class Gestures
    {
        public static readonly string Home = Path.Combine(Path.GetTempPath(), "GestureMagicTests-" + Guid.NewGuid());

        static Gestures()
        {
            // Mono takes LocalApplicationData from XDG_DATA_HOME, so the user's files are not touched
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", Home);
            GestureStorage.Init();
        }

        /// <summary>
        /// Empties the stored gestures
        /// </summary>
        public static void Clear()
        {
            GestureStorage.ListOfGestures = new List<GestureSet>();
        }

        public static string SavedXml()
        {
            using (TextReader r = new StreamReader(new GZipStream(File.OpenRead(Path.Combine(Home, "ZalbeRa", "gestures.gz")), CompressionMode.Decompress)))
            {
                return r.ReadToEnd();
            }
        }

        public static GestureSet Train(IList points, string name, string executable, string arguments)
        {
            GestureSet gesture = new GestureSet();
            gesture.Add(points);
            GestureEngine.NormalizeSize(gesture);
            GestureEngine.NormalizeSpacing(gesture);
            GestureEngine.NormalizeCentre(gesture);
            gesture.Name = name;
            gesture.Executable = executable;
            gesture.Arguments = arguments;
            GestureStorage.AddGesture(gesture);
            return gesture;
        }

        /// <summary>
        /// An L drawn down from (x, y) and then right, each arm size long, with a point every step
        /// </summary>
        public static IList L(float x, float y, float size, float step)
        {
            IList points = new ArrayList();
            for (float d = 0; d < size; d += step)
                points.Add(new SerialisablePoint(x, y + d));
            for (float d = 0; d <= size; d += step)
                points.Add(new SerialisablePoint(x + d, y + size));
            return points;
        }

        public static IList Line(float x, float y, float size)
        {
            IList points = new ArrayList();
            for (float d = 0; d <= size; d += 5)
                points.Add(new SerialisablePoint(x + d, y));
            return points;
        }
    }
}
