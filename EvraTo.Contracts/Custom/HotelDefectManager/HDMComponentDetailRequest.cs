/*
 * Request for component detail in one cabin or section of a vessel, with the cabin named both by
 * id and by name.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.HotelDefectManager
{
    [DataContract]
    public class HDMComponentDetailRequest
    {
        [DataMember]
        public string VesselId { get; set; }

        [DataMember]
        public string CabinId { get; set; }

        [DataMember]
        public string SectionId { get; set; }

        [DataMember]
        public string CabinName { get; set; }
    }
}
