/*
 * Serializable set of catalogue search criteria: drawing position, maker reference number, part
 * name, section id, vessel id and a list of catalogue ids.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Enums
{
    [DataContract]
    public class CatalogueDetailsRequest
    {
        [DataMember]
        public string DrawingPosition { get; set; }
        [DataMember]
        public string MakerReferenceNumber { get; set; }
        [DataMember]
        public string PartName { get; set; }
        [DataMember]
        public string SectionId { get; set; }
        /// <summary>
        /// The property name is also the serialized member name, so renaming it changes the
        /// contract.
        /// </summary>
        [DataMember]
        public List<string> CatlogueIds { get; set; }
        [DataMember]
        public string VesselId { get; set; }
    }
}
