/*
 * Serializable propeller pitch record for a vessel. It holds the pitch as text and as an optional
 * decimal, along with a boolean flag.
 */
using System.Runtime.Serialization;

namespace EvraTo.DataServices.Shared.Contracts.Vessel
{
    [DataContract]
    public class VesselPropellerPitch
    {
        [DataMember]
        public string VESPitch { get; set; }
        [DataMember]
        public decimal? VESPropPitch { get; set; }
        [DataMember]
        public bool VESCountFit { get; set; }
        [DataMember]
        public string VesselId { get; set; }
    }
}
