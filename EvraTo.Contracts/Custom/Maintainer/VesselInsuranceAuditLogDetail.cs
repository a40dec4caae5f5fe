/*
 * Holds one vessel insurance audit entry: log and record ids, the event and its description, who
 * made the update and in what role, and local and UTC log dates.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Maintainer
{
    [DataContract]
    public class VesselInsuranceAuditLogDetail
    {
        [DataMember]
        public string VesInsuranceLogId { get; set; }
        [DataMember]
        public string VesInsuranceId { get; set; }
        [DataMember]
        public string Event { get; set; }
        [DataMember]
        public string EventDescription { get; set; }
        [DataMember]
        public string UpdatedBy { get; set; }
        [DataMember]
        public string UpdatorRole { get; set; }
        /// <summary>
        /// Both dates are nullable and independent, and nothing here derives one from the other.
        /// </summary>
        [DataMember]
        public DateTime? LogDate { get; set; }
        [DataMember]
        public DateTime? LogDateUTC { get; set; }
    }
}
