/*
 * Carries vessel mappings and tree node mappings for one source and source type, plus the
 * GetDeletedMapping flag.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using EvraTo.Framework.Common.Model.Marine.Shared;

namespace EvraTo.Framework.Common.Model.Marine.Common
{
    [DataContract]
    public class VesselTypeMappingRequest
    {
        /// <summary>
        /// Both list element types come from the Marine.Shared namespace. Neither list has an
        /// initializer, so both are null until assigned.
        /// </summary>
        [DataMember]
        public List<MarineVesselMappingResponse> VesselMappingList { get; set; }
        [DataMember]
        public string SourceId { get; set; }
        [DataMember]
        public string VlkIdSourceType { get; set; }
        [DataMember]
        public bool GetDeletedMapping { get; set; }
        [DataMember]
        public List<MarineTreeNodeMappingResponse> TreeNodeMappingList { get; set; }
    }
}
