/*
 * Per-vessel change-management dashboard. It holds the vessel's identity and build date plus
 * integer counts for each request stage, each closure kind, expired permits, and open and approved
 * escalations.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.OfficeMoc
{
    [DataContract]
    public class OfficeManagementOfChangeDashboardResponse
    {
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string VesselName { get; set; }
        [DataMember]
        public string VesselDescription { get; set; }
        [DataMember]
        public DateTime? VesselBuiltDate { get; set; }
        /// <summary>
        /// Each count is a plain int, so a count that was not sent arrives as 0 and cannot be told
        /// apart from a true zero.
        /// </summary>
        [DataMember]
        public int RequestForChangeCount { get; set; }
        [DataMember]
        public int ApprovalPendingCount { get; set; }
        [DataMember]
        public int ReadyCount { get; set; }
        [DataMember]
        public int InProgressCount { get; set; }
        [DataMember]
        public int CompletedCount { get; set; }
        [DataMember]
        public int TemporaryClosedCount { get; set; }
        [DataMember]
        public int PermanentClosedCount { get; set; }
        [DataMember]
        public int ExpiredPermitCount { get; set; }
        [DataMember]
        public int OpenEscalationsCount { get; set; }
        [DataMember]
        public int ApprovedEscalationsCount { get; set; }
        [DataMember]
        public int FinalApprovalPendingCount { get; set; }
        /// <summary>
        /// A plain bool, false when not sent.
        /// </summary>
        [DataMember]
        public bool IsNextPositionAvailable { get; set; }
    }
}
