/*
 * Bundles the tree node mappings and vessel mappings for one SourceId, with an estimated start and
 * end and a CopyFromVessel flag. Either list may be null, and EstStart and EstEnd may each be null
 * on their own.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.Shared
{
    [DataContract]
    public class MarineVesselMappingDetail
    {
        [DataMember]
        public List<MarineTreeNodeMappingResponse> TreeNodeMappingList { get; set; }
        [DataMember]
        public List<MarineVesselMappingResponse> VesselMappingList { get; set; }
        [DataMember]
        public string SourceId { get; set; }
        [DataMember]
        public bool CopyFromVessel { get; set; }
        [DataMember]
        public DateTime? EstEnd { get; set; }
        [DataMember]
        public DateTime? EstStart { get; set; }
    }
}
