using System;
using System.IO;

using System.Collections;
using System.Collections.Generic;
using System.Xml.Serialization;
using GestureMagic.Model;
using System.IO.Compression;

namespace GestureMagic.Persistance
{
    public class GestureStorage
    {
		readonly static string saveDir = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
		const string parentDir = "/ZalbeRa/";
        const string fileName = "/ZalbeRa/gestures.gz";
		private static XmlSerializer serializer = null;
		private static List<GestureSet> listOfGestures = null;
		
        /**This method initialises the serialiser, telling it what classes it will have to serialize
		* It then calls the deserialise method to get all the gestures currently stored on the user's system
		* Call this method only once!
		**/
		public static void Init(){
            // Every other member relies on serializer and listOfGestures, which are set here; if
            // they are used before Init, they dereference null.
            Type listType = typeof(List<GestureSet>);
			// Strokes are held as untyped ArrayLists of points, so these types must be declared
			// for the serializer to write and read them.
			Type[] extraTypes = new Type[]{typeof(ArrayList), typeof(List<SerialisablePoint>)};
			serializer = new XmlSerializer(listType, extraTypes);
			Deserialise();
		}
		
		/**This method serializes the gestures stored in the list of gestures 
		* and writes them as compressed XML into the gestures file
		* @param list
		**/
		private static void Serialise(List<GestureSet> list){
			// The cache is replaced by the list passed in, so setting ListOfGestures also changes
			// what later reads return.
			listOfGestures = list;
			if(!Directory.Exists(saveDir + parentDir)){
				Directory.CreateDirectory(saveDir + parentDir);
			}
			// FileMode.Create truncates the file, so each save rewrites the whole list. Closing
			// the writer flushes the gzip data and closes the file stream too.
			GZipStream compressing = new GZipStream(new FileStream(saveDir+fileName, FileMode.Create), CompressionMode.Compress);
			TextWriter w = new StreamWriter(compressing);
			try{
				serializer.Serialize(w, listOfGestures);
			}finally{
				w.Close();
			}
		}
		
		/**This method deserialises the XML stored on the system - giving it the GestureSets, which store the strokes. 
		*If it cannot find the XML, it instantiates a blank list.
		* @return List<GestureSet> which represents the list of gestures currently stored by the user
		**/
        private static List<GestureSet> Deserialise()
        {
			// The file is read only once. Later calls return the cached list, so changes to the
			// file made outside this class are not picked up.
			if(listOfGestures == null){
				if(File.Exists(saveDir + fileName)){	
					GZipStream decompressing = new GZipStream(new FileStream(saveDir + fileName, FileMode.Open), CompressionMode.Decompress);
					TextReader r = new StreamReader(decompressing);
					try{
						listOfGestures = (List<GestureSet>)(serializer.Deserialize(r));
					}finally{
						r.Close();
					}
				}else{
					listOfGestures = new List<GestureSet>();
				}
			}
			return listOfGestures;
        }

        public static List<GestureSet> ListOfGestures
        {
            get
            {
                return Deserialise();
            }
            set
            {
                Serialise(value);
            }
        }
		
		// Replaces any stored gesture of the same name with the one passed in and saves the list
		public static void AddGesture(GestureSet gesture){
			// Deleting first keeps names unique. When a match existed, the list is saved twice.
			DeleteGesture(gesture.Name);	
			listOfGestures.Add(gesture);
			Serialise(listOfGestures);
		}
		
		public static void DeleteGesture(String name){
			GestureSet gesture = null;
			if((gesture = GetGestureByName(name)) != null){
				listOfGestures.Remove(gesture);
				Serialise(listOfGestures);
			}
		}
		
		public static GestureSet GetGestureByName(String name){
			foreach(GestureSet gesture in listOfGestures){
				// This is an exact, case-sensitive comparison. A null name throws here.
				if(name.Equals(gesture.Name)){
					return gesture;
				}
			}
			return null;
		}
		
		public static Object[] Names{
			get{
				ArrayList names = new ArrayList();
				foreach(GestureSet g in listOfGestures){
					names.Add(g.Name);
				}
				return names.ToArray();
			}
		}
        
    }
}
