/*
 * Holds a mutable float X, Y pair that XmlSerializer writes and reads through the parameterless
 * constructor; GestureEngine normalisation changes X and Y in place.
 */
namespace GestureMagic.Model
{
    public class SerialisablePoint
    {

        public SerialisablePoint() { }

        public SerialisablePoint(float inX, float inY)
        {
            x = inX;
            y = inY;
        }

        /// <summary>
        /// The element name is fixed here, so renaming the property keeps stored files readable.
        /// </summary>
        [System.Xml.Serialization.XmlElement("X")]
        public float X
        {
            get
            {
                return x;
            }
            set
            {
                x = value;
            }
        }

        [System.Xml.Serialization.XmlElement("Y")]
        public float Y
        {
            get
            {
                return y;
            }
            set
            {
                y = value;
            }
        }

        private float x;
        private float y;
    }
}
