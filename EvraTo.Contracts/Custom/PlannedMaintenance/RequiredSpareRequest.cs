/*
 * Request carrying a list of SearchPartResponse spare parts for one vessel, tied to PstId, PtrId
 * and DwoId strings that may each be null.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.PlannedMaintenance
{
    [DataContract]
    public class RequiredSpareRequest
    {
        [DataMember]
        public List<SearchPartResponse> SpareParts { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string PstId { get; set; }
        [DataMember]
        public string PtrId { get; set; }
        [DataMember]
        public string DwoId { get; set; }
    }
}
