/*
 * Request contract that pairs a source entity and a related entity, each given as a
 * VesselModuleAssociationTable value plus a string id, scoped by vessel and association type.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Common
{
    [DataContract]
    public class LinkedHazoccListRequest
    {
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string VlkAssociationType { get; set; }
        /// <summary>
        /// A non-nullable enum, so when it is omitted it takes the enum's zero value rather than
        /// null.
        /// </summary>
        [DataMember]
        public global::EvraTo.DataServices.Shared.Enumerations.Common.VesselModuleAssociationTable RelatedEntity { get; set; }
        [DataMember]
        public string RelatedToId { get; set; }
        [DataMember]
        public global::EvraTo.DataServices.Shared.Enumerations.Common.VesselModuleAssociationTable SourceEntity { get; set; }
        [DataMember]
        public string SourceId { get; set; }
    }
}
