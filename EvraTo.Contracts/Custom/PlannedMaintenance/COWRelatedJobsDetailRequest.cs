/*
 * Identifies related jobs to look up by PpwId, PwoId, PwhId and vessel, and can nest further
 * requests of the same type.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.PlannedMaintenance
{
    [DataContract]
    public class COWRelatedJobsDetailRequest
    {
        [DataMember]
        public string PpwId { get; set; }
        [DataMember]
        public string PwoId { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string PwhId { get; set; }
        /// <summary>
        /// Each entry is a full request of this same type, so a request placed inside its own list
        /// forms a cycle, which the data contract serializer rejects.
        /// </summary>
        [DataMember]
        public List<COWRelatedJobsDetailRequest> MappingCountRequest { get; set; }
    }
}
