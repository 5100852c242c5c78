using System.Xml.Serialization;
using System.Collections;

namespace GestureMagic.Model
{
    /// <summary>
    /// Serialised with XmlSerializer; the parameterless constructor and public read/write
    /// properties are what the serialiser uses.
    /// </summary>
    public class GestureSet
    {
        //** Constructor
        // Must be empty for instantiation by serialiser
        public GestureSet()
        { }

        //** Properties
        [XmlElement("name")]
        public string Name { get { return name; } set { name = value; } }
        /// <summary>
        /// Holds one list of SerialisablePoint per stroke, so each element is itself a list.
        /// </summary>
        [XmlElement("strokes")]
        public IList StrokeSets { get { return strokeSets; } set { strokeSets = value; } }
        [XmlElement("executable")]
        public string Executable { get { return executable; } set { executable = value; } }
        [XmlElement("arguments")]
        public string Arguments { get { return arguments; } set { arguments = value; } }
        
        //** Methods       
        public void Add(IList strokes)
        {
            // Copying each point means later changes to the caller's list or its points do not
            // alter the stored gesture.
            IList newStrokes = new ArrayList();

            // Copy the current strokes, to a new list (otherwise will reference the Strokes of the Gesture Engine!)
            foreach (SerialisablePoint sp in strokes)
            {
                newStrokes.Add(new SerialisablePoint(sp.X, sp.Y));
            }
            
            strokeSets.Add(newStrokes);            
        }

        //** Fields
        private IList strokeSets = new ArrayList();        
        /// <summary>
        /// Default name shown until the user renames the set.
        /// </summary>
        private string name = "Rename me";
        private string executable = "";
        private string arguments = "";
    }
}
