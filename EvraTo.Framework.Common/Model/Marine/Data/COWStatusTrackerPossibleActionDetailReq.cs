/*
 * Requests possible status-tracker actions for a PpwId on a vessel, with an audit event type and a
 * crew certificate flag. Unlike the Request variant, it has no AuditLogStatusId.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.Data
{
    [DataContract]
    public class COWStatusTrackerPossibleActionDetailReq
    {
        [DataMember]
        public bool IsCrewCertificateRequiredForControlOfWork { get; set; }
        [DataMember]
        public string MlaIdAuditLogEventType { get; set; }
        [DataMember]
        public string PpwId { get; set; }
        [DataMember]
        public string VesselId { get; set; }
    }
}
