/*
 * Describes a component by name, model, position, maker and system area, and records whether it is
 * mapped to a catalogue.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Catalogue
{
    [DataContract]
    public class CatalogueMappedComponentResponse
    {
        [DataMember]
        public string ComponentId { get; set; }
        [DataMember]
        public string ComponentName { get; set; }
        [DataMember]
        public string Model { get; set; }
        [DataMember]
        public string ComponentPosition { get; set; }
        [DataMember]
        public string MakerName { get; set; }
        [DataMember]
        public string SystemAreaId { get; set; }
        /// <summary>
        /// A plain bool, so a value missing from the payload deserializes as false, that is, not
        /// mapped.
        /// </summary>
        [DataMember]
        public bool IsMappedToCatalogue { get; set; }
    }
}
