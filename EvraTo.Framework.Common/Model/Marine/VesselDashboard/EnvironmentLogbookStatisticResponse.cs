/*
 * Reports one environment logbook's statistics for a vessel as a data contract: counts per state
 * with matching dates, activation flags and messages, and attachment needs. The counts are plain
 * ints and the dates are nullable, so an omitted count reads as 0 while an omitted date stays
 * null.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.VesselDashboard
{
    [DataContract]
    public class EnvironmentLogbookStatisticResponse
    {
        [DataMember]
        public string AnnexureId { get; set; }
        [DataMember]
        public DateTime? VerificationDate { get; set; }
        [DataMember]
        public string LogbookTypeHeader { get; set; }
        [DataMember]
        public string LogbookTypeId { get; set; }
        [DataMember]
        public DateTime? ApprovalPendingDate { get; set; }
        [DataMember]
        public int TotalEventCount { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string VesselName { get; set; }
        [DataMember]
        public DateTime? ApprovedDate { get; set; }
        /// <summary>
        /// Pairs with ApprovalPendingDate, just as AwaitingVerificationCount, ReopenedCount and
        /// PendingCount pair with their own Date members.
        /// </summary>
        [DataMember]
        public int ApprovalPendingCount { get; set; }
        [DataMember]
        public int AwaitingVerificationCount { get; set; }
        [DataMember]
        public int ReopenedCount { get; set; }
        /// <summary>
        /// Non-nullable, unlike IsElectronicLogbookActivated below, so an omitted value reads as
        /// false rather than unknown.
        /// </summary>
        [DataMember]
        public bool IsLogbookActivated { get; set; }
        [DataMember]
        public DateTime? AwaitingVerificationDate { get; set; }
        [DataMember]
        public DateTime? ReopenedDate { get; set; }
        [DataMember]
        public string ActivationMessage { get; set; }
        [DataMember]
        public string ActivationDescription { get; set; }
        [DataMember]
        public bool? IsElectronicLogbookActivated { get; set; }
        [DataMember]
        public int PendingCount { get; set; }
        [DataMember]
        public DateTime? PendingDate { get; set; }
        [DataMember]
        public DateTime? MinimumSignOffDate { get; set; }
        [DataMember]
        public bool IsAttachmentRequired { get; set; }
        [DataMember]
        public int AttachmentOutstandingCount { get; set; }
    }
}
