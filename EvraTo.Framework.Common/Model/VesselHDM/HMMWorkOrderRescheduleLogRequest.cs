/*
 * Names an HdwId and a GetActive flag, which is false when the sender omits it.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.VesselHDM
{
    [DataContract]
    public class HMMWorkOrderRescheduleLogRequest
    {
        [DataMember]
        public bool GetActive { get; set; }
        [DataMember]
        public string HdwId { get; set; }
    }
}
