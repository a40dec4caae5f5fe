/*
 * Links a set of items to a source record for a vessel. MappedHazOccs lists their ids, and the
 * three enums name the source table, the related table and the association type.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Common
{
    [DataContract]
    public class LinkHazzocRequest
    {
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public global::EvraTo.DataServices.Shared.Enumerations.Common.VesselModuleAssociationType AssociationType { get; set; }
        [DataMember]
        public global::EvraTo.DataServices.Shared.Enumerations.Common.VesselModuleAssociationTable RelatedEntity { get; set; }
        [DataMember]
        public global::EvraTo.DataServices.Shared.Enumerations.Common.VesselModuleAssociationTable SourceEntity { get; set; }
        [DataMember]
        public string SourceId { get; set; }
        /// <summary>
        /// Null unless set, so the receiver can get either a null list or an empty one.
        /// </summary>
        [DataMember]
        public List<string> MappedHazOccs { get; set; }
    }
}
