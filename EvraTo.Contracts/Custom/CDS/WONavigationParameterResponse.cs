/*
 * Returns PstId, PtrId and PwoId together with VesselId and VesselName. All of them are strings
 * that are null when unset.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.CDS
{
    [DataContract]
    public class WONavigationParameterResponse
    {
        [DataMember]
        public string PstId { get; set; }
        [DataMember]
        public string PtrId { get; set; }
        [DataMember]
        public string PwoId { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string VesselName { get; set; }
    }
}
