/*
 * Wraps a ReportWorkOrder and its related jobs, together with rejection and acknowledgement
 * details, as a serializable contract without logic.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.PlannedMaintenance
{
    [DataContract]
    public class WorkOrderHistoryDetail
    {
        [DataMember]
        public ReportWorkOrder WorkOrderDetail { get; set; }
        [DataMember]
        public List<RelatedJobsDetailResponse> RelatedJobs { get; set; }
        [DataMember]
        public DateTime? RejectedOn { get; set; }
        [DataMember]
        public string RejectReportWorkDoneReason { get; set; }
        [DataMember]
        public string RejectedByUser { get; set; }
        [DataMember]
        public string RejectedByUserRole { get; set; }
        /// <summary>
        /// IsAcknowledged is a plain bool next to a nullable AcknowledgedOn; nothing keeps them
        /// consistent, so a consumer may see true with no date.
        /// </summary>
        [DataMember]
        public DateTime? AcknowledgedOn { get; set; }
        [DataMember]
        public string AcknowledgedByUser { get; set; }
        [DataMember]
        public bool IsAcknowledged { get; set; }
    }
}
