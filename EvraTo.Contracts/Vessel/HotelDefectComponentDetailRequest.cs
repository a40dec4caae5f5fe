/*
 * Selects hotel defect component details by cabin, section and vessel id. Each may be null.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Vessel
{
    [DataContract]
    public class HotelDefectComponentDetailRequest
    {
        [DataMember]
        public string CabinId { get; set; }
        [DataMember]
        public string SectionId { get; set; }
        [DataMember]
        public string VesselId { get; set; }
    }
}
