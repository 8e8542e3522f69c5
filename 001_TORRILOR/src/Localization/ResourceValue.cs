/*
 * One translated entry for XML serialization: Identifier maps to the id attribute and Value to the
 * element's text.
 */
using System.Xml.Serialization;

namespace TORRILOR.Localization
{
    public class ResourceValue
    {
        // Constructor
        public ResourceValue()
        {
        }

        // Properties
        [XmlAttribute("id")]
        public string Identifier
        {
            get;
            set;
        }

        [XmlText]
        public string Value
        {
            get;
            set;
        }
    }
}
