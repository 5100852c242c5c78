using System;
using System.Collections;
using System.Collections.Generic;
using GestureMagic.Model;
using GestureMagic.Persistance;

namespace GestureMagic.Engine
{
	/**
	* This engine takes in a list of points which describe some strokes - typically 1 or 3 (though the number could be flexible)
	* It has the responsibility of answering whether these strokes match a gesture stored by the user.
	* It does this in the following way:
	* A. It loads the gestures using the GestureStorage class
	* B. It normalizes the list of points that is passed in so they match the pre-defined normalization of the stored gestures
	* C. The dot product of the list of points is then calculated for the input set and each stored gesture
	* D. The dot product is normalized in order to obtain cosine of the angle between the two gestures.
	* E. The gesture with the greatest value is reported together with that value.
	**/
    public class GestureEngine
    {
        /// <summary>
        /// Every stroke is resampled to this many points, so two gestures can be compared point by
        /// point.
        /// </summary>
        static int POINTS_PER_STROKE = 32;
				
		/**
		* The methods normalize{Size, Spacing, Centre} are crucial in getting a good match between the gestures.
		* It makes sense for these methods to operate on the gesture objects passed in.
		**/
        public static void NormalizeSize(GestureSet gesture)
        {
            // This divides by the larger of width and height, so the longer side spans 1 and the
            // aspect ratio is kept. For example, x 10..110 and y 20..70 give a range of 100, so
            // every coordinate is multiplied by 0.01. There is no translation here;
            // NormalizeCentre does that later.
            float minx = float.MaxValue;
            float maxx = float.MinValue;
			float miny = float.MaxValue;
			float maxy = float.MinValue;
			foreach(ArrayList stroke in gesture.StrokeSets){
				foreach(SerialisablePoint p in stroke){
					if (minx > p.X)
						minx = p.X;
					if (miny > p.Y)
						miny= p.Y;
					if (maxx < p.X)
						maxx = p.X;
					if (maxy < p.Y)
						maxy = p.Y;
				}
			}

            float xrange = maxx - minx;
			float yrange = maxy - miny;
      		float range = xrange > yrange ? xrange : yrange;
			// An empty gesture or a single point gives a range of zero or less, and the points are
			// left untouched.
			if (range <= 0)
				               return;
			
            range = 1.0f / range;
            foreach(IList stroke in gesture.StrokeSets){
				foreach(SerialisablePoint point in stroke){
					point.X *= range;
					point.Y *= range;
				}
			}
        }
				
        private static float GetStrokeLength(ArrayList strokes)
		{
            if (strokes.Count <= 1)
                return 0.0f;

            float sum = 0.0f;
			SerialisablePoint prev = (SerialisablePoint)strokes[0];
			// The first pass compares point 0 with itself and adds 0.
			foreach(SerialisablePoint point in strokes){
				float dx = point.X - prev.X;
				float dy = point.Y - prev.Y;
				sum += (float)Math.Sqrt(Math.Pow(dx, 2) + Math.Pow(dy, 2));
				prev = point;
			}
			return sum;
        }
		
		public static IList ScaleToScreen(GestureSet set, int width, int height){
			IList strokes = set.StrokeSets;
			IList points = new ArrayList();
			foreach(IList stroke in strokes){
				foreach(SerialisablePoint point in stroke){
					// Width scales both axes, so the aspect ratio is kept. For example, at
					// 800x600, the point (0.5, 0.25) maps to (600, 400). All strokes are flattened
					// into one list.
					SerialisablePoint p = new SerialisablePoint(point.X * width/2 + width/2, point.Y *width/2 + height/2);
					points.Add(p);
				}
			}
			return points;
		}


        /// <summary>
        /// Each stroke is replaced by its resampled copy. A stroke with under two points, or with
        /// zero length, becomes an empty list.
        /// </summary>
        public static void NormalizeSpacing(GestureSet gesture)
        {
            for (int i = 0; i < gesture.StrokeSets.Count; i++)
            {
                ArrayList newStroke = new ArrayList();
                NormalizeSpacing(newStroke, (ArrayList)gesture.StrokeSets[i]);
                gesture.StrokeSets[i] = newStroke;
            }
        }

        private static void NormalizeSpacing(ArrayList newStroke, ArrayList oldStroke)
        {
            float length = GestureEngine.GetStrokeLength(oldStroke);
            if (oldStroke.Count <= 1 || length <= 0)
                return;
		
            // This is the spacing between samples. For example, a path length of 62 with 32 points
            // gives a spacing of 2.
            length /= (GestureEngine.POINTS_PER_STROKE - 1);
            int i = 0;

			newStroke.Add(oldStroke[i]);
			SerialisablePoint p0 = (SerialisablePoint)oldStroke[i], p1 = (SerialisablePoint)oldStroke[i];
			float dist = 0.0f, prevdist = 0.0f;
			float r = 0.0f, prevr = 0.0f;
			while(true) {
				float thisr = dist - r;
				if (thisr >= length) {
					r += length;
					float a = (r-prevr)/prevdist;

					float newX = (p1.X-p0.X)*a + p0.X;
					float newY = (p1.Y-p0.Y)*a + p0.Y;

					newStroke.Add(new SerialisablePoint(newX, newY));

				} else {
					if (i+1 == oldStroke.Count)
						break;
					p0 = p1;
					p1 = (SerialisablePoint)oldStroke[++i];
					float dx = p1.X - p0.X;
					float dy = p1.Y - p0.Y;
					prevr = dist;
					prevdist = (float)Math.Sqrt(Math.Pow(dx, 2) + Math.Pow(dy, 2));
					dist += prevdist;
				}
			}
		
			// Float rounding can drop the final sample, so the last original point is appended. At
			// most one point is added.
			if (newStroke.Count < GestureEngine.POINTS_PER_STROKE)
				newStroke.Add(p1);
		}
		
		/// <summary>
		/// This moves the mean of all points to the origin, so position on screen does not affect
		/// Match. It runs after spacing, so the mean weights the path evenly rather than where the
		/// mouse moved slowly.
		/// </summary>
		public static void NormalizeCentre(GestureSet gesture)
		{
			float sumx = 0.0f, sumy = 0.0f;
			int n = 0;
			foreach(ArrayList stroke in gesture.StrokeSets){
				n += stroke.Count;
				foreach(SerialisablePoint p in stroke){
					sumx += p.X;
					sumy += p.Y;
				}
			}
			if (n == 0)
				return;
			sumx /= n;
			sumy /= n;
			
			foreach(IList stroke in gesture.StrokeSets){
				foreach(SerialisablePoint p in stroke){
					p.X -= sumx;
					p.Y -= sumy;
				}
			}
		}
		
		/**
		* This method creates the dot product of the two gestures.
		* Returns -1 if the gestures do not have the same number of strokes or points per stroke.
		**/
		
        private static float GestureDotProduct(IList gesture1, IList gesture2)
		{
            // A result of -1 means the structure differs, so the gestures cannot be compared point
            // by point.
            if (gesture1.Count != gesture2.Count) 
				return -1.0f;

			float sum = 0.0f;
			for (int i = 0; i != gesture1.Count; i++) {
				IList stroke1 = (IList)gesture1[i];
				IList stroke2 = (IList)gesture2[i];
				
				if (stroke1.Count != stroke2.Count)
					return -1.0f;

				for (int m = 0; m != stroke1.Count; m++) {
					SerialisablePoint p1 = (SerialisablePoint)stroke1[m];
					SerialisablePoint p2 = (SerialisablePoint)stroke2[m];
					sum += p1.X*p2.X + p1.Y*p2.Y;
				}
			}

			return sum;
		}

		/**
		* Returns the cosine of the angle between the two gestures,
		* or the dot product itself if it is not positive.
		**/
        public static float Match(IList gesture1, IList gesture2)
		{
			float gd = GestureDotProduct(gesture1, gesture2);
			// A non-positive result is returned as it is. This also avoids dividing when the
			// structure differs.
			if (gd <= 0.0f) 
				return gd;
			// Dividing by both magnitudes gives a cosine of at most 1, and it does not change if
			// either gesture is scaled. An identical gesture gives 1.
			gd /= (float)Math.Sqrt(GestureDotProduct(gesture1, gesture1)*GestureDotProduct(gesture2, gesture2));
            return gd;
        }
		
		/**
		* This method is called from the Input Hook to let us know if the strokes that were just drawn match any defined gestures
		* All strokes are combined into one gestureset and are normalised.
		* All gestures are pulled from storage.
		* The greatest match value is returned and the name of that gesture is set.
		**/
		public static float MatchSet(IList strokes, ref String name)
		{
			GestureSet set = new GestureSet();
			set.Add(strokes);
			
			// This is the same order that training uses, so drawn and stored gestures are
			// normalised alike.
			NormalizeSize(set);
			NormalizeSpacing(set);
			NormalizeCentre(set);
			
   			List<GestureSet> gestures = GestureStorage.ListOfGestures;			
			// This starts below the -1 mismatch value. If no gestures are stored, -10 is returned
			// and name keeps its passed-in value.
			float greatest = -10f;
			
			foreach (GestureSet gesture in gestures){
				float value = Match(set.StrokeSets, gesture.StrokeSets);
				if(value > greatest){
					name = gesture.Name;
					greatest = value;
				}
			}
            return greatest;
        }
    }
}
