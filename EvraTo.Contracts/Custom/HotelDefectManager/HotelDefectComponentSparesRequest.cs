/*
 * Carries the four string keys VesselId, HdwId, PtrId and HrwId for a component spares request;
 * any of them can be left null.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.HotelDefectManager
{
    [DataContract]
    public class HotelDefectComponentSparesRequest
    {
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string HdwId { get; set; }
        [DataMember]
        public string PtrId { get; set; }
        [DataMember]
        public string HrwId { get; set; }
    }
}
