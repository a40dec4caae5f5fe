/*
 * Binds an XML element's value and Name attributes; AttributeValue maps to the lowercase value
 * attribute.
 */
using System.Xml.Serialization;

namespace EvraTo.Framework.Common.Module.ViewModel.Marine
{
    public class VesselAttributeSpecific
    {
        [XmlAttribute(AttributeName = "value")]
        public string AttributeValue { get; set; }
        [XmlAttribute(AttributeName = "Name")]
        public string Name { get; set; }
    }
}
