/*
 * Row shape for one hazardous-occurrence record in a preview listing. Status, type, actual and
 * potential severity, category and class each travel as display text plus an id. Around these sit
 * vessel data, parent-report links, report, incident, closing and comment dates, application data,
 * and flags and counts for parent and child reports. All dates are nullable, while the bool
 * members and ChildCount fall back to false and 0 when absent.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.HazardousOccurrences
{
    [DataContract]
    public class HazOccPreviewResponse
    {
        [DataMember]
        public string Identifier { get; set; }
        [DataMember]
        public string Status { get; set; }
        [DataMember]
        public string Type { get; set; }
        /// <summary>
        /// Display text and its id are separate members for severity, category, class, status and
        /// type, and nothing here keeps each pair in step.
        /// </summary>
        [DataMember]
        public string ActualSeverity { get; set; }
        [DataMember]
        public string ActualSeverityId { get; set; }
        [DataMember]
        public string Category { get; set; }
        [DataMember]
        public string CategoryId { get; set; }
        [DataMember]
        public string Class { get; set; }
        [DataMember]
        public string ClassId { get; set; }
        [DataMember]
        public DateTime? IncidentDate { get; set; }
        [DataMember]
        public string ParentCategory { get; set; }
        /// <summary>
        /// ParentReportId, ParentShipReferenceNumber and ParentIncidentDate describe the parent
        /// record, while HasParent flags that one exists. The four are set independently of each
        /// other.
        /// </summary>
        [DataMember]
        public string ParentReportId { get; set; }
        [DataMember]
        public string ParentShipReferenceNumber { get; set; }
        [DataMember]
        public string ShipReferenceNumber { get; set; }
        [DataMember]
        public string StatusId { get; set; }
        [DataMember]
        public string TypeId { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string VesselName { get; set; }
        [DataMember]
        public string ReopenAuthorisedBy { get; set; }
        [DataMember]
        public string ReopenComments { get; set; }
        [DataMember]
        public DateTime? ReportDate { get; set; }
        [DataMember]
        public string PotentialSeverity { get; set; }
        [DataMember]
        public string VesselType { get; set; }
        [DataMember]
        public DateTime? MsqCommentDate { get; set; }
        [DataMember]
        public DateTime? FleetManagerCommentDate { get; set; }
        [DataMember]
        public string PotentialSeverityId { get; set; }
        /// <summary>
        /// Nullable int, unlike ChildCount, so a missing defect count can be told apart from zero.
        /// </summary>
        [DataMember]
        public int? MappedDefectCount { get; set; }
        [DataMember]
        public DateTime? ClosedDate { get; set; }
        [DataMember]
        public DateTime? ParentIncidentDate { get; set; }
        [DataMember]
        public string AppId { get; set; }
        [DataMember]
        public string ApplicationName { get; set; }
        [DataMember]
        public string ReportTitle { get; set; }
        /// <summary>
        /// Plain bools default to false, so a sender that omits them reports no parent, no
        /// children, not deleted and not work related.
        /// </summary>
        [DataMember]
        public bool HasParent { get; set; }
        [DataMember]
        public bool HasChildReports { get; set; }
        [DataMember]
        public bool IsDeleted { get; set; }
        [DataMember]
        public bool IsWorkRelated { get; set; }
        [DataMember]
        public int ChildCount { get; set; }
    }
}
