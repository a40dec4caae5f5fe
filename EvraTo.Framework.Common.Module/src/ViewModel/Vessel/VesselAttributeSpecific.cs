/*
 * Maps vessel attribute settings from XML attributes, with one string property per attribute, each
 * attribute named the same as its property.
 */
using System.Xml.Serialization;

namespace EvraTo.Framework.Common.Module.ViewModel.Vessel
{
    public class VesselAttributeSpecific
    {
        /// <summary>
        /// XML attribute names match case exactly, so VgtId in the XML must use this casing to
        /// bind.
        /// </summary>
        [XmlAttribute(AttributeName = "VgtId")]
        public string VgtId { get; set; }
        [XmlAttribute(AttributeName = "CharterTemplate")]
        public string CharterTemplate {  get; set; }
        [XmlAttribute(AttributeName = "CalculationType")]
        public string CalculationType { get; set; }
        [XmlAttribute(AttributeName = "VesGenType")]
        public string VesGenType { get; set; }
        /// <summary>
        /// EventType, RequiredEventType and MissingEventType are separate attributes, and any one
        /// absent from the XML deserializes to null.
        /// </summary>
        [XmlAttribute(AttributeName = "EventType")]
        public string EventType {get;set; }
        [XmlAttribute(AttributeName = "RequiredEventType")]
        public string RequiredEventType { get;set; }
        [XmlAttribute(AttributeName = "MissingEventType")]
        public string MissingEventType { get; set;}

    }
}
