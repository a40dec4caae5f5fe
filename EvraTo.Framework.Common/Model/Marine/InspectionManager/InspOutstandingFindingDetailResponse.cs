/*
 * Flattened row for an outstanding inspection finding. It combines inspection fields, the
 * finding's references, due date and description, and one action's id, date, detail and reporter.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.InspectionManager
{
    [DataContract]
    public class InspOutstandingFindingDetailResponse
    {
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string InspectionId { get; set; }
        [DataMember]
        public string InspectionTypeId { get; set; }
        [DataMember]
        public string InspectionType { get; set; }
        /// <summary>
        /// The dates are nullable, so a missing done date or due date is sent as null.
        /// </summary>
        [DataMember]
        public DateTime? InspectionDoneDate { get; set; }
        [DataMember]
        public string FindingId { get; set; }
        [DataMember]
        public string VesRefNo { get; set; }
        [DataMember]
        public string ChapterInspRefNo { get; set; }
        [DataMember]
        public DateTime? FindingDueDate { get; set; }
        [DataMember]
        public string FindingDescription { get; set; }
        [DataMember]
        public string CorrectionActionAssignedTo { get; set; }
        [DataMember]
        public string ActionId { get; set; }
        [DataMember]
        public DateTime? ActionDate { get; set; }
        [DataMember]
        public string ActionDetail { get; set; }
        [DataMember]
        public string ActionReportedBy { get; set; }
        /// <summary>
        /// IsFindingOverDue and IsFindingOutstanding are carried as the producer sets them. Nothing
        /// here derives them from FindingDueDate.
        /// </summary>
        [DataMember]
        public bool IsFindingOverDue { get; set; }
        [DataMember]
        public bool IsFindingOutstanding { get; set; }
    }
}
