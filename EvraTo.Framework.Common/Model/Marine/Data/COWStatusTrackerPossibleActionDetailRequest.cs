/*
 * Carries the same fields as COWStatusTrackerPossibleActionDetailReq, plus AuditLogStatusId.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.Data
{
    [DataContract]
    public class COWStatusTrackerPossibleActionDetailRequest
    {
        [DataMember]
        public string AuditLogStatusId { get; set; }
        /// <summary>
        /// Plain bool, so an omitted flag deserializes as false.
        /// </summary>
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
