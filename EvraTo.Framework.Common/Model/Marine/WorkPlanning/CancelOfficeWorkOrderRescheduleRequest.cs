/*
 * Asks to cancel an office work order reschedule identified by PorId and PwoId on a vessel,
 * carrying an AccessToken, user and role identifiers and an IsRangeWO flag.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.WorkPlanning
{
    [DataContract]
    public class CancelOfficeWorkOrderRescheduleRequest
    {
        [DataMember]
        public string PorId { get; set; }
        [DataMember]
        public string PwoId { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string AccessToken { get; set; }
        [DataMember]
        public bool IsRangeWO { get; set; }
        [DataMember]
        public string RoleIdentifier { get; set; }
        [DataMember]
        public string UserId { get; set; }
    }
}
