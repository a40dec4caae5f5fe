/*
 * Serializable request pairing an HdwId with a vessel id for the reschedule validation call.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.VesselHDM
{
    [DataContract]
    public class ValidateRescheduleHMMWorkOrderRequest
    {
        [DataMember]
        public string HdwId { get; set; }
        [DataMember]
        public string VesselId { get; set; }
    }
}
