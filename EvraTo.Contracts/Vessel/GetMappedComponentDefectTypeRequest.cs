/*
 * Looks up mapped component defect types by PtrId and VesselId, both plain strings.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Vessel
{
    [DataContract]
    public class GetMappedComponentDefectTypeRequest
    {
        [DataMember]
        public string PtrId { get; set; }
        [DataMember]
        public string VesselId { get; set; }
    }
}
